// Stand-in for the Jayrock.Json library (not served by NuGet): only the members JW calls.
// The JSON text is written by Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jayrock.Json
{
    /// <summary>A JSON object whose members keep their order; a name accumulated again becomes an array.</summary>
    public class JsonObject : Dictionary<string, object>
    {
        public void Accumulate(string name, object value)
        {
            object current;
            if (!TryGetValue(name, out current))
            {
                this[name] = value;
            }
            else if (current is JsonArray)
            {
                ((JsonArray)current).Add(value);
            }
            else
            {
                this[name] = new JsonArray { current, value };
            }
        }
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    /// <summary>A JSON array.</summary>
    public class JsonArray : List<object>
    {
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
