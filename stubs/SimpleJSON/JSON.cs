// Stands in for SimpleJSON's JSON: parsing is handed to System.Text.Json; as in SimpleJSON, text that
// is not JSON gives a value holding that text.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            try
            {
                return new JSONNode(JsonNode.Parse(aJSON));
            }
            catch (JsonException)
            {
                return new JSONNode(JsonValue.Create(aJSON));
            }
        }
    }
}
