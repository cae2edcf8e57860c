// Stand-in for ANMiniJSON (the MiniJSON parser PRIDALINPromotion.ProcessData calls); it hands on to Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ANMiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Arrays give List&lt;object&gt;, objects Dictionary&lt;string, object&gt;, values string, long,
		/// double, bool or null. Malformed JSON gives null, as MiniJSON does.
		/// </summary>
		public static object Deserialize(string json)
		{
			try
			{
				JsonSerializerSettings settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
				return ToObject(JsonConvert.DeserializeObject<JToken>(json, settings));
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ToObject(JToken token)
		{
			if (token is JArray)
			{
				List<object> list = new List<object>();
				foreach (JToken item in token)
				{
					list.Add(ToObject(item));
				}
				return list;
			}
			if (token is JObject)
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JProperty property in ((JObject)token).Properties())
				{
					dict[property.Name] = ToObject(property.Value);
				}
				return dict;
			}
			return token == null ? null : ((JValue)token).Value;
		}
	}
}
