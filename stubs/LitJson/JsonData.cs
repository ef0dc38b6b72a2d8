// Stand-in for LitJson's JsonData (a parsed JSON value: object, array or scalar) over System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace LitJson
{
	public class JsonData
	{
		readonly JsonElement element;

		JsonData(JsonElement element) { this.element = element; }

		// JSON null becomes a null JsonData, as in LitJson.
		internal static JsonData From(JsonElement element)
		{
			return element.ValueKind == JsonValueKind.Null ? null : new JsonData(element);
		}

		public bool IsArray { get { return element.ValueKind == JsonValueKind.Array; } }
		public bool IsObject { get { return element.ValueKind == JsonValueKind.Object; } }

		public int Count
		{
			get
			{
				if (IsArray) return element.GetArrayLength();
				int n = 0;
				foreach (JsonProperty p in element.EnumerateObject()) n++;
				return n;
			}
		}

		public JsonData this[string prop] { get { return From(element.GetProperty(prop)); } }
		public JsonData this[int index] { get { return From(element[index]); } }

		public override string ToString()
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.String: return element.GetString();
			case JsonValueKind.True: return "True";
			case JsonValueKind.False: return "False";
			case JsonValueKind.Object: return "JsonData object";
			case JsonValueKind.Array: return "JsonData array";
			}
			long l;
			if (element.TryGetInt64(out l)) return l.ToString(CultureInfo.InvariantCulture);
			// Formats with the invariant culture, unlike LitJson, whose JsonData formats a double
			// with the current culture, giving a comma separator under some cultures.
			return element.GetDouble().ToString(CultureInfo.InvariantCulture);
		}
	}
}
