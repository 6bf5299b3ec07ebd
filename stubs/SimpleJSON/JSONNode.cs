// Stands in for SimpleJSON's JSONNode: a parsed JSON value over System.Text.Json's JsonNode. Its
// text is the value written back as JSON; a JSON null reads as "null".
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        private readonly JsonNode m_Node;

        internal JSONNode(JsonNode node)
        {
            m_Node = node;
        }

        public override string ToString()
        {
            return m_Node == null ? "null" : m_Node.ToJsonString();
        }
    }
}
