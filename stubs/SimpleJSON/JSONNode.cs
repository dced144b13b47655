// Stand-in for SimpleJSON (JSONNode): a view on a System.Text.Json tree, read by key or index and
// converted to string; a missing key or index gives a node whose string is null.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		private readonly JsonNode node;

		private JSONNode(JsonNode node)
		{
			this.node = node;
		}

		public static JSONNode Parse(string aJSON)
		{
			return new JSONNode(JsonNode.Parse(aJSON, null, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }));
		}

		public JSONNode this[string aKey]
		{
			get
			{
				JsonObject obj = node as JsonObject;
				JsonNode child;
				return new JSONNode(obj != null && obj.TryGetPropertyValue(aKey, out child) ? child : null);
			}
		}

		/// <summary>An array's element, or an object's member in order.</summary>
		public JSONNode this[int aIndex]
		{
			get
			{
				if (aIndex < 0 || aIndex >= Count) return new JSONNode(null);
				JsonObject obj = node as JsonObject;
				return new JSONNode(obj != null ? obj.GetAt(aIndex).Value : ((JsonArray)node)[aIndex]);
			}
		}

		public int Count
		{
			get
			{
				if (node is JsonArray) return ((JsonArray)node).Count;
				if (node is JsonObject) return ((JsonObject)node).Count;
				return 0;
			}
		}

		/// <summary>Takes out an array's element, or an object's member, at the index.</summary>
		public void Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= Count) return;
			if (node is JsonArray) ((JsonArray)node).RemoveAt(aIndex);
			else ((JsonObject)node).RemoveAt(aIndex);
		}

		/// <summary>A string value as it is; any other value as its JSON text; a missing node as null.</summary>
		public static implicit operator string(JSONNode d)
		{
			if (d == null || d.node == null) return null;
			JsonValue value = d.node as JsonValue;
			string text;
			if (value != null && value.TryGetValue(out text)) return text;
			return d.node.ToJsonString();
		}

		public override string ToString()
		{
			return node != null ? node.ToJsonString() : "null";
		}
	}
}
