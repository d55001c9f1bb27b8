using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using BelneVel.KRCModel;
using BelneVel.UserExceptions;
using BelneVel.PlugIn;
using System.Globalization;

namespace BelneVel.LanguageSelection
{
	[PlugInPlacement(
			DispPlacement.DockBottom,
			DisplayMode = DispMode.Default,
			CommandBarMode = CmdBarMode.HideCommandBar
		)]
	public class LanguageSelection : PlugInBase
	{
		private System.Windows.Forms.ListBox listBoxLanguages;
		private System.Windows.Forms.Label labelUserAction;
		private System.Windows.Forms.Label labelInfo;
		private System.Windows.Forms.Label labelCurrentLanguage;
		private System.Windows.Forms.TextBox textBoxCurrentLanguage;

		// alten culture
		private CultureInfo currentCulture;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor with standard PlugIn parameters
		/// </summary>
		/// <param name="dispMode">display mode</param>
		/// <param name="commandBarMode">command bar mode</param>
		public LanguageSelection(DispMode dispMode, CmdBarMode commandBarMode) : base(dispMode, commandBarMode)
		{
			//
			// InitializeComponent
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBoxLanguages = new System.Windows.Forms.ListBox();
			this.labelUserAction = new System.Windows.Forms.Label();
			this.labelInfo = new System.Windows.Forms.Label();
			this.textBoxCurrentLanguage = new System.Windows.Forms.TextBox();
			this.labelCurrentLanguage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// listBoxLanguages
			// 
			this.listBoxLanguages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxLanguages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBoxLanguages.Location = new System.Drawing.Point(8, 88);
			this.listBoxLanguages.Name = "listBoxLanguages";
			this.listBoxLanguages.Size = new System.Drawing.Size(204, 158);
			this.listBoxLanguages.TabIndex = 1;
			this.listBoxLanguages.DoubleClick += new System.EventHandler(this.listBoxLanguages_DoubleClick);
			// 
			// labelUserAction
			// 
			this.labelUserAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelUserAction.Location = new System.Drawing.Point(8, 73);
			this.labelUserAction.Name = "labelUserAction";
			this.labelUserAction.Size = new System.Drawing.Size(204, 13);
			this.labelUserAction.TabIndex = 2;
			this.labelUserAction.Text = "Select a language";
			// 
			// labelInfo
			// 
			this.labelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelInfo.Location = new System.Drawing.Point(0, 253);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(220, 57);
			this.labelInfo.TabIndex = 3;
			this.labelInfo.Text = "Info";
			// 
			// textBoxCurrentLanguage
			// 
			this.textBoxCurrentLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxCurrentLanguage.BackColor = System.Drawing.Color.White;
			this.textBoxCurrentLanguage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxCurrentLanguage.Location = new System.Drawing.Point(8, 36);
			this.textBoxCurrentLanguage.Multiline = true;
			this.textBoxCurrentLanguage.Name = "textBoxCurrentLanguage";
			this.textBoxCurrentLanguage.Size = new System.Drawing.Size(204, 30);
			this.textBoxCurrentLanguage.TabIndex = 4;
			this.textBoxCurrentLanguage.TabStop = false;
			this.textBoxCurrentLanguage.Text = "CurrentLanguage\r\nCurrentLanguage";
			// 
			// labelCurrentLanguage
			// 
			this.labelCurrentLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelCurrentLanguage.Location = new System.Drawing.Point(8, 21);
			this.labelCurrentLanguage.Name = "labelCurrentLanguage";
			this.labelCurrentLanguage.Size = new System.Drawing.Size(204, 13);
			this.labelCurrentLanguage.TabIndex = 5;
			this.labelCurrentLanguage.Text = "Current Language";
			// 
			// LanguageSelection
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																										  this.labelCurrentLanguage,
																										  this.textBoxCurrentLanguage,
																										  this.labelUserAction,
																										  this.listBoxLanguages,
																										  this.labelInfo});
			this.Name = "LanguageSelection";
			this.Size = new System.Drawing.Size(220, 310);
			this.ResumeLayout(false);

		}
		#endregion

		#region OnConnection
		/// <summary>
		/// PlugIn is Connected to BelneVel
		/// </summary>
		protected override void OnConnection()
		{
			// save reference
			LanguageString.krcModel = this.krcModel;
			// This module name selects this panel's strings for every LanguageString.Get call.
			LanguageString.moduleName = "Language";

			if (TraceSwitches.General.TraceInfo)
				Trace.WriteLine("LanguageSelection OnConnection: " + Name);

			// fill the list box with the available languages
			listBoxLanguages.DataSource = krcModel.Language.GetAvailableCultures(true);
			// Entries are shown by their native name, while the bound items stay CultureInfo
			// objects for OnApply's cast.
			listBoxLanguages.DisplayMember = "NativeName";

			// no language available?
			if (listBoxLanguages.Items.Count == 0)
			{
				// With no language to choose, a separate soft key bar is shown.
				SetSoftKeyBar("skLanguageNone");
			}

			// base class
			base.OnConnection ();
		}
		#endregion

		#region Show
		/// <summary>
		/// Pagemanager is going to show the PlugIn
		/// </summary>
		/// <param name="parameter">array of object</param>
		public override void Show(object[] parameter)
		{
			// base class
			base.Show (parameter);

			// save actual language culture
			currentCulture = System.Globalization.CultureInfo.CurrentUICulture;

			ShowCurrentCulture ();

			// fill the list box with the available languages again
			listBoxLanguages.DataSource = krcModel.Language.GetAvailableCultures(true);

			// select the current language, or the one it belongs to (en for en-US)
			CultureInfo culture = currentCulture;
			while (culture.Name != "" && !listBoxLanguages.Items.Contains(culture))
				culture = culture.Parent;
			listBoxLanguages.SelectedItem = culture;
		}
		#endregion
		#region OnNewLanguage
		/// <summary>
		/// BelneVel has changed language
		/// </summary>
		protected override void OnNewLanguage ()
		{
			// base class
			base.OnNewLanguage ();

			// new language for all controls
			Text = LanguageString.Get("TitleLanguage");
			labelCurrentLanguage.Text = LanguageString.Get("ActLanguageText");
			labelInfo.Text = LanguageString.Get("Info");

			// This relies on the list having been filled in OnConnection; an empty list shows the
			// "no language" hint instead.
			if (listBoxLanguages.Items.Count != 0)
			{
				labelUserAction.Text = LanguageString.Get("ToDoLanguage");
			}
			else
			{
				labelUserAction.Text = LanguageString.Get("NoLanguage");
			}
		}
		#endregion

		#region OnApply
		/// <summary>
		/// APPLY was hit
		/// </summary>
		protected override void OnApply ()
		{
			// a selection is applied unless it is the culture stored earlier (compared by name,
			// as the list holds new instances)
			if (!object.Equals(currentCulture, listBoxLanguages.SelectedItem))
			{
				// save selected index
				int index = listBoxLanguages.SelectedIndex;

				// remember actual culture
				currentCulture = (CultureInfo) listBoxLanguages.SelectedItem;

				// BelneVel change language
				krcModel.Language.SetLanguage (currentCulture);

				// change view to actual language
				ShowCurrentCulture ();

				// fill the list box with the available languages again
				listBoxLanguages.DataSource = krcModel.Language.GetAvailableCultures(true);

				// restore selected index
				listBoxLanguages.SelectedIndex = index;
			}
		}
		#endregion

		#region OnAccept
		/// <summary>
		/// ACCEPTED was hit
		/// </summary>
		protected override void OnAccept ()
		{
			// apply
			OnApply ();

			// close request
			RaiseCloseRequest ();
		}
		#endregion

		#region OnCancel
		/// <summary>
		/// CANCEL was hit
		/// </summary>
		protected override void OnCancel ()
		{
			// base class
			base.OnCancel ();
		}
		#endregion

		#region private methods
		private void ShowCurrentCulture()
		{
			// Always two lines, native name first and English name second. Both are read from the
			// current UI culture, not from the list selection.
			textBoxCurrentLanguage.Lines = new string[2] {
							System.Globalization.CultureInfo.CurrentUICulture.NativeName, 
							System.Globalization.CultureInfo.CurrentUICulture.EnglishName };
		}

		/// <summary>
		/// A double-click applies the choice but, unlike Accept, does not close the panel.
		/// </summary>
		private void listBoxLanguages_DoubleClick(object sender, System.EventArgs e)
		{
			OnApply ();
		}
		#endregion
	}
	// end of class LanguageSelection

	internal sealed class LanguageString
	{
		/// <summary>
		/// These static fields are shared by every LanguageSelection instance; the last connected
		/// one wins.
		/// </summary>
		internal static KRCModel.IKRCModel krcModel;
		internal static string moduleName;

		static internal string Get (string key)
		{
			// Before OnConnection has stored a model, the key itself serves as the displayed text.
			if (krcModel == null)
				return key;

			// Strings are looked up under moduleName, so OnConnection must set both static fields
			// before any label is translated.
			return krcModel.Language.GetLanguageString(moduleName, key);
		}
	}
}
