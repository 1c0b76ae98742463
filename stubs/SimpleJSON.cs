/*
 * Stand-in for the SimpleJSON plug-in, which no registry serves: JSON.Parse and the JSONNode members
 * that the scripts read, over the framework's System.Text.Json.
 */
using System.Linq;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonNode node;
        internal JSONNode(JsonNode node) { this.node = node; }

        /// <summary>An array's element, or an object's value, by position.</summary>
        public JSONNode this[int index]
        {
            get { return new JSONNode(node is JsonObject o ? o.ElementAt(index).Value : node.AsArray()[index]); }
        }

        public int Count { get { return node is JsonObject o ? o.Count : node is JsonArray a ? a.Count : 0; } }

        public static implicit operator string(JSONNode d) { return d.node is JsonValue v ? v.ToString() : d.node?.ToJsonString(); }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text) { return new JSONNode(JsonNode.Parse(text)); }
    }
}
