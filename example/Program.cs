using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BelneVel.KRCModel;
using BelneVel.LanguageSelection;
using BelneVel.PlugIn;
using BelneVel.UserExceptions;

namespace Example
{
	/// <summary>
	/// Example host: does the HMI host's part for the language selection on a plain form
	/// </summary>
	internal class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			// languages folder: the first argument, else Languages beside the exe
			string folder = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages");

			// create the plug-in as its placement attribute says
			PlugInPlacementAttribute placement = (PlugInPlacementAttribute) Attribute.GetCustomAttribute(typeof(LanguageSelection), typeof(PlugInPlacementAttribute));
			LanguageSelection plugIn = new LanguageSelection(placement.DisplayMode, placement.CommandBarMode);
			if (placement.Placement == DispPlacement.DockBottom)
				plugIn.Dock = DockStyle.Bottom;

			// Arial, so that the panel's labels show under Mono too
			Form form = new Form();
			form.Font = new Font("Arial", 8.25f);
			form.Controls.Add(plugIn);
			plugIn.TextChanged += delegate { form.Text = plugIn.Text; };
			plugIn.CloseRequest += delegate { form.Close(); };

			// soft key row
			FlowLayoutPanel softKeys = new FlowLayoutPanel();
			softKeys.Dock = DockStyle.Bottom;
			softKeys.AutoSize = true;
			form.Controls.Add(softKeys);
			SoftKey(softKeys, "&Apply", plugIn.Apply);
			form.AcceptButton = SoftKey(softKeys, "OK", plugIn.Accept);
			form.CancelButton = SoftKey(softKeys, "Cancel", plugIn.Cancel);

			// connect and show
			plugIn.Connect(new KrcModel(folder));
			plugIn.Show(new object[0]);
			Label softKeyBar = new Label();
			softKeyBar.AutoSize = true;
			softKeyBar.Text = plugIn.SoftKeyBar;
			softKeys.Controls.Add(softKeyBar);
			form.ClientSize = new Size(plugIn.Width, plugIn.Height + softKeys.GetPreferredSize(new Size(plugIn.Width, 0)).Height);
			Application.Run(form);
		}

		/// <summary>
		/// Adds a soft key button to the row; a UserException from its key is shown to the user
		/// </summary>
		private static Button SoftKey(Control row, string text, MethodInvoker key)
		{
			Button button = new Button();
			button.Text = text;
			button.Width = 60;
			button.Click += delegate
			{
				try
				{
					key();
				}
				catch (UserException e)
				{
					MessageBox.Show(e.Message);
				}
			};
			row.Controls.Add(button);
			return button;
		}
	}
}
