// Replaces the JSONObject class of the Unity asset library of that name, handing on to Newtonsoft.Json.
// A JSONObject wraps one JSON value; fields added to it, and fields read from it, are shared by reference.
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    JToken token;

    public JSONObject() { }

    public JSONObject(string str)
    {
        using (var reader = new JsonTextReader(new StringReader(str)) { DateParseHandling = DateParseHandling.None })
            token = JToken.ReadFrom(reader);
    }

    JSONObject(JToken token) { this.token = token; }

    public void AddField(string name, string val) => Add(name, new JValue(val));
    public void AddField(string name, int val) => Add(name, new JValue(val));
    public void AddField(string name, bool val) => Add(name, new JValue(val));

    public void AddField(string name, JSONObject obj)
    {
        if (obj.token == null) obj.token = JValue.CreateNull();
        Add(name, obj.token.Parent == null ? obj.token : obj.token.DeepClone());
    }

    void Add(string name, JToken value)
    {
        if (!(token is JObject))
        {
            var created = new JObject();
            if (token?.Parent != null) token.Replace(created);
            token = created;
        }
        ((JObject)token)[name] = value;
    }

    public JSONObject GetField(string name)
    {
        var value = (token as JObject)?.GetValue(name);
        return value == null ? null : new JSONObject(value);
    }

    public bool HasField(string name) => (token as JObject)?.ContainsKey(name) ?? false;

    public int Count => (token as JContainer)?.Count ?? 0;

    public JSONObject this[int index] => new JSONObject(token is JObject o ? o.Properties().ElementAt(index).Value : token[index]);

    public override string ToString() => token == null ? "null" : token.ToString(Formatting.None);
}
