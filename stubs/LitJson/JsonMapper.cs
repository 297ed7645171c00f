// Stand-in for LitJson (JsonMapper.ToObject, JsonData), the JSON library CYReceiver reads the
// game-options and SDK login replies with. Parsing is handed to System.Text.Json; the result behaves
// as LitJson's: a missing key throws, a JSON null reads as null, ToString gives the plain value; an
// object is a dictionary of its keys (LitJson's JsonData is an IDictionary).
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace LitJson
{
	public static class JsonMapper
	{
		private static readonly JsonDocumentOptions options_ = new JsonDocumentOptions {
			AllowTrailingCommas = true,
			CommentHandling = JsonCommentHandling.Skip,
		};

		public static JsonData ToObject(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json, options_)) {
				return JsonData.From(doc.RootElement);
			}
		}
	}

	public class JsonData : Dictionary<string, JsonData>
	{
		private object value_;					// string, int, long, double or bool
		private bool isObject_;
		private List<JsonData> array_;

		// a JSON null is null, as LitJson gives it
		internal static JsonData From(JsonElement e)
		{
			JsonData d = new JsonData();
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				d.isObject_ = true;
				foreach (JsonProperty p in e.EnumerateObject()) {
					((Dictionary<string, JsonData>)d)[p.Name] = From(p.Value);
				}
				return d;
			case JsonValueKind.Array:
				d.array_ = new List<JsonData>();
				foreach (JsonElement item in e.EnumerateArray()) {
					d.array_.Add(From(item));
				}
				return d;
			case JsonValueKind.String:
				d.value_ = e.GetString();
				return d;
			case JsonValueKind.Number:
				int i;
				long l;
				if (e.TryGetInt32(out i)) {
					d.value_ = i;
				} else if (e.TryGetInt64(out l)) {
					d.value_ = l;
				} else {
					d.value_ = e.GetDouble();
				}
				return d;
			case JsonValueKind.True:
				d.value_ = true;
				return d;
			case JsonValueKind.False:
				d.value_ = false;
				return d;
			default:
				return null;
			}
		}

		public new JsonData this[string prop_name]
		{
			get {
				if (!isObject_) {
					throw new System.InvalidOperationException("Instance of JsonData is not a dictionary");
				}
				return base[prop_name];
			}
		}

		public override string ToString()
		{
			if (isObject_) {
				return "JsonData object";
			}
			if (array_ != null) {
				return "JsonData array";
			}
			return System.Convert.ToString(value_, CultureInfo.InvariantCulture);
		}
	}
}
