/*
 * Tests the language selection plug-in through the same calls a host makes: Connect, Show, the
 * soft keys and a double-click on its list, reading results back through its named child controls.
 * xUnit builds a new instance for each test, so every test starts from a fresh form in en-US. The
 * tests rely on a Languages folder beside the test binaries holding de and en subfolders with
 * their texts.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelneVel.KRCModel;
using BelneVel.LanguageSelection;
using BelneVel.PlugIn;
using BelneVel.UserExceptions;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each job of the language selection, driven by the host's calls on a form
	/// </summary>
	public class LanguageSelectionTests : IDisposable
	{
		private string languages = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages");
		/// <summary>
		/// Kept so Dispose can restore it, since SetLanguage changes the UI culture of the whole
		/// test thread.
		/// </summary>
		private CultureInfo oldCulture = Thread.CurrentThread.CurrentUICulture;
		private Form form = new Form();
		private LanguageSelection plugIn = new LanguageSelection(DispMode.Default, CmdBarMode.HideCommandBar);
		private ListBox list;
		private int closeRequests;

		/// <summary>
		/// Puts the plug-in on a form, in en-US
		/// </summary>
		public LanguageSelectionTests()
		{
			// Pinned so the expected English texts and the en-US current-language lines do not
			// depend on the machine's settings.
			Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
			form.Controls.Add(plugIn);
			// Controls are looked up by their Name, so renaming a control in the plug-in breaks
			// these lookups.
			list = (ListBox) plugIn.Controls["listBoxLanguages"];
			plugIn.CloseRequest += delegate { closeRequests++; };
		}

		/// <summary>
		/// Restores the language
		/// </summary>
		public void Dispose()
		{
			form.Dispose();
			Thread.CurrentThread.CurrentUICulture = oldCulture;
		}

		/// <summary>
		/// Connects to the built languages, shows the plug-in and chooses Deutsch
		/// </summary>
		private void ShowAndChooseDeutsch()
		{
			plugIn.Connect(new KrcModel(languages));
			plugIn.Show(new object[0]);
			// FindStringExact matches the list's display text, the native name, so Deutsch selects
			// the de culture.
			list.SelectedIndex = list.FindStringExact("Deutsch");
		}

		/// <summary>
		/// Title and labels read these texts
		/// </summary>
		private void AssertTexts(string title, string current, string userAction, string info)
		{
			Assert.Equal(title, plugIn.Text);
			Assert.Equal(current, plugIn.Controls["labelCurrentLanguage"].Text);
			Assert.Equal(userAction, plugIn.Controls["labelUserAction"].Text);
			Assert.Equal(info, plugIn.Controls["labelInfo"].Text);
		}

		/// <summary>
		/// Deutsch is the language, in the texts and in the current-language box
		/// </summary>
		private void AssertApplied()
		{
			Assert.Equal("de", CultureInfo.CurrentUICulture.Name);
			AssertTexts("Sprache", "Aktuelle Sprache", "Wählen Sie eine Sprache", "Die neue Sprache gilt für alle Texte der Bedienoberfläche.");
			// The box shows the native name first, then the English name.
			Assert.Equal(new string[] { "Deutsch", "German" }, ((TextBox) plugIn.Controls["textBoxCurrentLanguage"]).Lines);
		}

		[Fact]
		public void ConnectListsTheLanguagesAndTranslates()
		{
			plugIn.Connect(new KrcModel(languages));

			Assert.Equal(2, list.Items.Count);
			// de comes before en because Deutsch sorts before English.
			Assert.Equal("de", ((CultureInfo) list.Items[0]).Name);
			Assert.Equal("en", ((CultureInfo) list.Items[1]).Name);
			AssertTexts("Language", "Current Language", "Select a language", "The new language applies to all texts of the operator interface.");
		}

		[Fact]
		public void ConnectWithoutLanguagesShowsNoLanguageAndCannotApply()
		{
			// A new folder with a GUID name has no subfolders, so no culture is available.
			string empty = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			try
			{
				plugIn.Connect(new KrcModel(empty));
				plugIn.Show(new object[0]);

				Assert.Equal("skLanguageNone", plugIn.SoftKeyBar);
				// With no subfolder, GetLanguageString climbs from en-US through en to the
				// invariant culture, finds no file and returns the key itself.
				Assert.Equal("NoLanguage", plugIn.Controls["labelUserAction"].Text);
				// SetLanguage raises UserException for a null culture or a culture without a
				// subfolder.
				Assert.Throws<UserException>(() => plugIn.Apply());
			}
			finally
			{
				// The non-recursive Delete succeeds only because the folder is still empty.
				Directory.Delete(empty);
			}
		}

		[Fact]
		public void ShowShowsTheCurrentLanguageInTwoLines()
		{
			plugIn.Connect(new KrcModel(languages));
			plugIn.Show(new object[0]);

			// For en-US the native name and the English name are the same, so both lines match.
			Assert.Equal(new string[] { "English (United States)", "English (United States)" }, ((TextBox) plugIn.Controls["textBoxCurrentLanguage"]).Lines);
		}

		[Fact]
		public void ApplySetsTheLanguageAndKeepsTheSelection()
		{
			// without a choice the language stays
			plugIn.Connect(new KrcModel(languages));
			plugIn.Show(new object[0]);
			plugIn.Apply();
			// Checks only the two-letter code, which is en for both en-US and en.
			Assert.Equal("en", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);

			list.SelectedIndex = list.FindStringExact("Deutsch");
			plugIn.Apply();

			AssertApplied();
			Assert.Equal(0, closeRequests);

			// the selection stays where it was, also on the second entry
			list.SelectedIndex = list.FindStringExact("English");
			plugIn.Apply();
			Assert.Equal("en", ((CultureInfo) list.SelectedItem).Name);
		}

		[Fact]
		public void AcceptAppliesAndCloses()
		{
			ShowAndChooseDeutsch();
			plugIn.Accept();

			Assert.Equal("de", CultureInfo.CurrentUICulture.Name);
			Assert.Equal(1, closeRequests);
		}

		[Fact]
		public void CancelClosesAndKeepsTheLanguage()
		{
			ShowAndChooseDeutsch();
			plugIn.Cancel();

			// Exactly en-US, not de or en: Cancel must not touch the language.
			Assert.Equal("en-US", CultureInfo.CurrentUICulture.Name);
			Assert.Equal(1, closeRequests);
		}

		[Fact]
		public void DoubleClickAppliesAndStaysOpen()
		{
			ShowAndChooseDeutsch();
			// OnDoubleClick is protected, so reflection raises the DoubleClick event without a
			// real mouse.
			typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });

			AssertApplied();
			Assert.Equal(0, closeRequests);
		}
	}
}
