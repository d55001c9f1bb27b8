// Stand-in for the HMI host's BelneVel.PlugIn assembly: the base of its plug-ins, their placement
// attribute and the trace switches.
using System;
using System.Diagnostics;
using System.Windows.Forms;
using BelneVel.KRCModel;

namespace BelneVel.PlugIn
{
	/// <summary>
	/// Where the host docks a plug-in
	/// </summary>
	public enum DispPlacement
	{
		DockBottom
	}

	/// <summary>
	/// How the host displays a plug-in
	/// </summary>
	public enum DispMode
	{
		Default
	}

	/// <summary>
	/// Whether the host shows its command bar with a plug-in
	/// </summary>
	public enum CmdBarMode
	{
		HideCommandBar
	}

	/// <summary>
	/// Placement and modes of a plug-in, read by the host
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PlugInPlacementAttribute : Attribute
	{
		/// <summary>
		/// Where the host docks the plug-in
		/// </summary>
		public DispPlacement Placement;
		/// <summary>
		/// display mode
		/// </summary>
		public DispMode DisplayMode;
		/// <summary>
		/// command bar mode
		/// </summary>
		public CmdBarMode CommandBarMode;

		/// <summary>
		/// Constructor with the placement
		/// </summary>
		public PlugInPlacementAttribute(DispPlacement placement)
		{
			Placement = placement;
		}
	}

	/// <summary>
	/// The host's trace switches
	/// </summary>
	public sealed class TraceSwitches
	{
		/// <summary>
		/// General trace switch
		/// </summary>
		public static readonly TraceSwitch General = new TraceSwitch("General", "General trace");
	}

	/// <summary>
	/// Base of a plug-in: the host connects it to the KRC model, shows it and routes its soft keys to it
	/// </summary>
	public class PlugInBase : UserControl
	{
		/// <summary>
		/// The KRC model, set by Connect
		/// </summary>
		protected IKRCModel krcModel;

		/// <summary>
		/// Asks the host to close the plug-in
		/// </summary>
		public event EventHandler CloseRequest;

		/// <summary>
		/// Name of the soft key bar the host shows, if the plug-in has set one
		/// </summary>
		public string SoftKeyBar { get; private set; }

		/// <summary>
		/// Constructor with standard PlugIn parameters
		/// </summary>
		public PlugInBase(DispMode dispMode, CmdBarMode commandBarMode)
		{
		}

		/// <summary>
		/// The host connects the plug-in to its KRC model
		/// </summary>
		public void Connect(IKRCModel model)
		{
			krcModel = model;
			model.Language.LanguageChanged += delegate { OnNewLanguage(); };
			OnConnection();
		}

		/// <summary>
		/// PlugIn is connected: translates it once
		/// </summary>
		protected virtual void OnConnection()
		{
			OnNewLanguage();
		}

		/// <summary>
		/// The host shows the plug-in
		/// </summary>
		public virtual void Show(object[] parameter)
		{
			Show();
		}

		/// <summary>
		/// The language has changed
		/// </summary>
		protected virtual void OnNewLanguage()
		{
		}

		/// <summary>
		/// APPLY was hit
		/// </summary>
		protected virtual void OnApply()
		{
		}

		/// <summary>
		/// ACCEPTED was hit
		/// </summary>
		protected virtual void OnAccept()
		{
		}

		/// <summary>
		/// CANCEL was hit: close
		/// </summary>
		protected virtual void OnCancel()
		{
			RaiseCloseRequest();
		}

		/// <summary>
		/// The host's soft key APPLY
		/// </summary>
		public void Apply()
		{
			OnApply();
		}

		/// <summary>
		/// The host's soft key OK
		/// </summary>
		public void Accept()
		{
			OnAccept();
		}

		/// <summary>
		/// The host's soft key CANCEL
		/// </summary>
		public void Cancel()
		{
			OnCancel();
		}

		/// <summary>
		/// Asks the host to close the plug-in
		/// </summary>
		protected void RaiseCloseRequest()
		{
			if (CloseRequest != null)
				CloseRequest(this, EventArgs.Empty);
		}

		/// <summary>
		/// Asks the host to show the soft key bar of that name
		/// </summary>
		protected void SetSoftKeyBar(string name)
		{
			SoftKeyBar = name;
		}
	}
}
