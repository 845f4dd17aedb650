// Stand-in for the SimpleJSON parser, handed on to System.Text.Json.Nodes.
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JsonNode.Parse(aJSON));
        }
    }

    public class JSONNode
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        readonly JsonNode node;

        internal JSONNode(JsonNode node)
        {
            this.node = node;
        }

        // The values of an array or an object, in order; none for anything else.
        public IEnumerable<JSONNode> Children
        {
            get
            {
                if (node is JsonArray array)
                {
                    return array.Select(child => new JSONNode(child));
                }
                if (node is JsonObject obj)
                {
                    return obj.Select(pair => new JSONNode(pair.Value));
                }
                return Enumerable.Empty<JSONNode>();
            }
        }

        // A node that is not an array gives an empty one.
        public JSONNode AsArray
        {
            get { return node is JsonArray ? this : new JSONNode(new JsonArray()); }
        }

        public override string ToString()
        {
            return node == null ? "null" : node.ToJsonString(options);
        }
    }
}
