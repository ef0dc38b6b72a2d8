// Stand-in for LitJson's JsonMapper (text -> JsonData, parsed with System.Text.Json).
using System.Text.Json;

namespace LitJson
{
	public static class JsonMapper
	{
		public static JsonData ToObject(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				return JsonData.From(doc.RootElement.Clone());
			}
		}
	}
}
