// Stand-in for the Firebase Realtime Database (Firebase.Database): the data read at a reference. Its
// Value is null where there is no data, a Dictionary<string, object> for an object, a List<object>
// for an array, else a string, bool, long or double.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Firebase.Database
{
    public class DataSnapshot
    {
        private readonly JsonNode node;

        internal DataSnapshot(JsonNode node)
        {
            this.node = node;
        }

        public object Value
        {
            get { return ToValue(node); }
        }

        private static object ToValue(JsonNode node)
        {
            if (node == null)
            {
                return null;
            }

            if (node is JsonObject obj)
            {
                var children = new Dictionary<string, object>();

                foreach (KeyValuePair<string, JsonNode> child in obj)
                {
                    children[child.Key] = ToValue(child.Value);
                }

                return children;
            }

            if (node is JsonArray array)
            {
                var items = new List<object>();

                foreach (JsonNode item in array)
                {
                    items.Add(ToValue(item));
                }

                return items;
            }

            JsonValue value = node.AsValue();

            switch (value.GetValueKind())
            {
                case JsonValueKind.String:
                    return value.GetValue<string>();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                case JsonValueKind.Number:
                    long whole;
                    return value.TryGetValue(out whole) ? (object)whole : value.GetValue<double>();
                default:
                    return null;
            }
        }
    }
}
