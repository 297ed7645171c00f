// Stand-in for LitJson (JsonMapper.ToObject, JsonData), the JSON library CYReceiver reads the
// game-options and SDK login replies with. Parsing is handed to System.Text.Json; the result behaves
// as LitJson's: a missing key throws, a JSON null reads as null, ToString gives the plain value; as an
// IDictionary (LitJson's JsonData is one) an object tells which keys it holds.
using System.Collections;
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

	public class JsonData : IDictionary
	{
		private object value_;					// string, int, long, double or bool
		private Dictionary<string, JsonData> object_;
		private List<JsonData> array_;

		// a JSON null is null, as LitJson gives it
		internal static JsonData From(JsonElement e)
		{
			JsonData d = new JsonData();
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				d.object_ = new Dictionary<string, JsonData>();
				foreach (JsonProperty p in e.EnumerateObject()) {
					d.object_[p.Name] = From(p.Value);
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

		public JsonData this[string prop_name]
		{
			get {
				if (object_ == null) {
					throw new System.InvalidOperationException("Instance of JsonData is not a dictionary");
				}
				return object_[prop_name];
			}
		}

		private IDictionary Dict
		{
			get {
				if (object_ == null) {
					throw new System.InvalidOperationException("Instance of JsonData is not a dictionary");
				}
				return object_;
			}
		}

		bool IDictionary.Contains(object key) { return Dict.Contains(key); }
		object IDictionary.this[object key] { get { return Dict[key]; } set { Dict[key] = value; } }
		ICollection IDictionary.Keys { get { return Dict.Keys; } }
		ICollection IDictionary.Values { get { return Dict.Values; } }
		bool IDictionary.IsReadOnly { get { return Dict.IsReadOnly; } }
		bool IDictionary.IsFixedSize { get { return Dict.IsFixedSize; } }
		void IDictionary.Add(object key, object value) { Dict.Add(key, value); }
		void IDictionary.Clear() { Dict.Clear(); }
		void IDictionary.Remove(object key) { Dict.Remove(key); }
		IDictionaryEnumerator IDictionary.GetEnumerator() { return Dict.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return Dict.GetEnumerator(); }
		int ICollection.Count { get { return Dict.Count; } }
		bool ICollection.IsSynchronized { get { return Dict.IsSynchronized; } }
		object ICollection.SyncRoot { get { return Dict.SyncRoot; } }
		void ICollection.CopyTo(System.Array array, int index) { Dict.CopyTo(array, index); }

		public override string ToString()
		{
			if (object_ != null) {
				return "JsonData object";
			}
			if (array_ != null) {
				return "JsonData array";
			}
			return System.Convert.ToString(value_, CultureInfo.InvariantCulture);
		}
	}
}
