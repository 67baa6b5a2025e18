// Stand-in for the SimpleJSON plug-in (namespace SimpleJSON), written for this project's scripts; parsing is System.Text.Json's.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public static class JSON
	{
		/// <summary>The tree of the text, or null when the text is empty or not JSON.</summary>
		public static JSONNode Parse(string text)
		{
			if (string.IsNullOrEmpty(text)) return null;
			try { return JSONNode.Wrap(JsonNode.Parse(text), true); }
			catch (JsonException) { return null; }
		}
	}

	/// <summary>One value of the tree; a key or index that is not there gives a node that is missing.</summary>
	public class JSONNode
	{
		internal readonly JsonNode node;
		readonly bool present;

		internal JSONNode(JsonNode node, bool present) { this.node = node; this.present = present; }

		internal static JSONNode Wrap(JsonNode node, bool present) =>
			node is JsonArray ? new JSONArray(node) : new JSONNode(node, present);

		public JSONNode this[string key] =>
			node is JsonObject o && o.TryGetPropertyValue(key, out var v) ? Wrap(v, true) : Wrap(null, false);

		public JSONNode this[int index] =>
			node is JsonArray a && index >= 0 && index < a.Count ? Wrap(a[index], true) : Wrap(null, false);

		/// <summary>A string's text, a number's or literal's JSON text; "" for objects, arrays and missing nodes.</summary>
		public string Value
		{
			get
			{
				if (!present) return "";
				if (node == null) return "null";
				if (node is JsonValue v) return v.TryGetValue(out string s) ? s : v.ToJsonString();
				return "";
			}
		}

		public JSONArray AsArray => this as JSONArray;

		public static implicit operator string(JSONNode n) => n == null || !n.present ? null : n.Value;

		public override string ToString() => present ? (node == null ? "null" : node.ToJsonString()) : "";
	}

	public class JSONArray : JSONNode, IEnumerable<JSONNode>
	{
		internal JSONArray(JsonNode node) : base(node, true) { }

		public IEnumerator<JSONNode> GetEnumerator()
		{
			foreach (var item in (JsonArray)node) yield return Wrap(item, true);
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
