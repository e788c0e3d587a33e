// Stand-in for the SmartLocalization plug-in's SmartCultureInfo, written for this project: one
// supported language.
namespace SmartLocalization
{
	public class SmartCultureInfo
	{
		public string languageCode;
		public string englishName;
		public string nativeName;

		public SmartCultureInfo(string languageCode, string englishName, string nativeName)
		{
			this.languageCode = languageCode;
			this.englishName = englishName;
			this.nativeName = nativeName;
		}
	}
}
