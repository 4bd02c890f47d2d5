/*
 * Parses the text once with System.Text.Json and turns the element tree, through the recursive
 * Read, into plain .NET values; null input and text the parser rejects both give null.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace Alledor.MiniJSONlordavio {
	/// <summary>
	/// Reads JSON text into Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long or
	/// double, bool and null; null for text that is not JSON.
	/// </summary>
	public static class Json {
		public static object Deserialize(string json) {
			if(json == null) {
				return null;
			}
			try {
				using(JsonDocument document = JsonDocument.Parse(json)) {
					return Read(document.RootElement);
				}
			}
			catch(JsonException) {
				return null;
			}
		}
		static object Read(JsonElement element) {
			switch(element.ValueKind) {
				case JsonValueKind.Object:
					var members = new Dictionary<string, object>();
					foreach(JsonProperty member in element.EnumerateObject()) {
						// With a repeated member name the later value overwrites the earlier one.
						members[member.Name] = Read(member.Value);
					}
					return members;
				case JsonValueKind.Array:
					var items = new List<object>();
					foreach(JsonElement item in element.EnumerateArray()) {
						items.Add(Read(item));
					}
					return items;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long whole;
					// Whole numbers that fit a long come back as long, so 2 gives 2L, while 2.5 or
					// a value beyond long's range gives a double.
					if(element.TryGetInt64(out whole)) {
						return whole;
					}
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
