// Stand-in for the HMI host's BelneVel.KRCModel assembly: the KRC model with its language service,
// which reads the texts from a languages folder.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using BelneVel.UserExceptions;

namespace BelneVel.KRCModel
{
	/// <summary>
	/// The KRC model the host hands to its plug-ins
	/// </summary>
	public interface IKRCModel
	{
		/// <summary>
		/// The language service
		/// </summary>
		Language Language { get; }
	}

	/// <summary>
	/// KRC model on a languages folder
	/// </summary>
	public class KrcModel : IKRCModel
	{
		private Language language;

		/// <summary>
		/// Constructor with the languages folder
		/// </summary>
		public KrcModel(string languagesFolder)
		{
			language = new Language(languagesFolder);
		}

		/// <summary>
		/// The language service
		/// </summary>
		public Language Language
		{
			get { return language; }
		}
	}

	/// <summary>
	/// Language service: one subfolder a culture (en, de), each with one &lt;module&gt;.txt of key=text lines
	/// </summary>
	public class Language
	{
		private string folder;

		/// <summary>
		/// Raised when SetLanguage has changed the language
		/// </summary>
		public event EventHandler LanguageChanged;

		/// <summary>
		/// Constructor with the languages folder
		/// </summary>
		public Language(string folder)
		{
			this.folder = folder;
		}

		/// <summary>
		/// One culture for each subfolder, sorted by native name if asked
		/// </summary>
		public CultureInfo[] GetAvailableCultures(bool sorted)
		{
			string[] subfolders = Directory.GetDirectories(folder);
			CultureInfo[] cultures = new CultureInfo[subfolders.Length];
			for (int i = 0; i < subfolders.Length; i++)
			{
				cultures[i] = new CultureInfo(Path.GetFileName(subfolders[i]));
			}
			if (sorted)
			{
				Array.Sort(cultures, delegate(CultureInfo a, CultureInfo b) { return string.Compare(a.NativeName, b.NativeName); });
			}
			return cultures;
		}

		/// <summary>
		/// Makes culture the user interface language
		/// </summary>
		public void SetLanguage(CultureInfo culture)
		{
			if (culture == null)
				throw new UserException("No language selected");
			if (!Directory.Exists(Path.Combine(folder, culture.Name)))
				throw new UserException("Language not available: " + culture.Name);

			Thread.CurrentThread.CurrentUICulture = culture;
			if (LanguageChanged != null)
				LanguageChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// The text for key in module, in the current language; the key itself where there is none
		/// </summary>
		public string GetLanguageString(string module, string key)
		{
			// go up from the current culture (en-US to en) to the first one with a subfolder
			CultureInfo culture = CultureInfo.CurrentUICulture;
			while (culture.Name != "" && !Directory.Exists(Path.Combine(folder, culture.Name)))
				culture = culture.Parent;

			string file = Path.Combine(Path.Combine(folder, culture.Name), module + ".txt");
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
				{
					if (line.StartsWith(key + "="))
						return line.Substring(key.Length + 1);
				}
			}
			return key;
		}
	}
}
