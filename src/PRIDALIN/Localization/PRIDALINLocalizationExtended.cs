using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PRIDALIN
{
	public static class PRIDALINLocalizationExtended
	{
		/// <summary>
		/// The Resources text Localization: each English string with its translations by language name.
		/// </summary>
		static Dictionary<string, Dictionary<string, string>> table;

		/// <summary>
		/// The text in the selected language when the table has it, else the text unchanged.
		/// </summary>
		public static string TranslateIfAvailable(string text)
		{
			if(table == null)
			{
				table = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(Resources.Load<TextAsset>("Localization").text);
			}

			Dictionary<string, string> translations;
			string translated;
			if(text != null && table.TryGetValue(text, out translations) && translations.TryGetValue(PRIDALINLocalizationController.GetSelectedLanguage.ToString(), out translated))
			{
				return translated;
			}
			return text;
		}
	}
}
