// Stand-in for the third-party JSONObject class that src/CJSON/JSONObjectExt.cs calls; parsing and printing go through System.Text.Json.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    public string str;
    public double n;
    public bool b;
    /// <summary>Elements of an ARRAY, or values of an OBJECT (in the order of <see cref="keys"/>).</summary>
    public List<JSONObject> list = new List<JSONObject>();
    /// <summary>Field names of an OBJECT.</summary>
    public List<string> keys = new List<string>();

    public JSONObject() { }

    /// <summary>Parses JSON text; invalid text gives a NULL object.</summary>
    public JSONObject(string json)
    {
        if (string.IsNullOrWhiteSpace(json)) return;
        try
        {
            using var doc = JsonDocument.Parse(json);
            Read(doc.RootElement);
        }
        catch (JsonException) { type = Type.NULL; }
    }

    void Read(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
            case JsonValueKind.Number: type = Type.NUMBER; n = e.GetDouble(); break;
            case JsonValueKind.True: type = Type.BOOL; b = true; break;
            case JsonValueKind.False: type = Type.BOOL; b = false; break;
            case JsonValueKind.Array:
                type = Type.ARRAY;
                foreach (var item in e.EnumerateArray()) { var j = new JSONObject(); j.Read(item); list.Add(j); }
                break;
            case JsonValueKind.Object:
                type = Type.OBJECT;
                foreach (var p in e.EnumerateObject()) { var j = new JSONObject(); j.Read(p.Value); keys.Add(p.Name); list.Add(j); }
                break;
            default: type = Type.NULL; break;
        }
    }

    /// <summary>Appends an element (makes a NULL object an ARRAY).</summary>
    public void Add(JSONObject obj)
    {
        if (type == Type.NULL) type = Type.ARRAY;
        list.Add(obj);
    }

    /// <summary>Appends a named field (makes a NULL object an OBJECT).</summary>
    public void AddField(string name, JSONObject obj)
    {
        if (type == Type.NULL) type = Type.OBJECT;
        keys.Add(name);
        list.Add(obj);
    }

    /// <summary>The JSON text of this object.</summary>
    public string print()
    {
        using var ms = new MemoryStream();
        using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping })) Write(w);
        return Encoding.UTF8.GetString(ms.ToArray());
    }

    void Write(Utf8JsonWriter w)
    {
        switch (type)
        {
            case Type.STRING: w.WriteStringValue(str ?? ""); break;
            case Type.NUMBER: w.WriteNumberValue(n); break;
            case Type.BOOL: w.WriteBooleanValue(b); break;
            case Type.ARRAY:
                w.WriteStartArray();
                foreach (var j in list) if (j == null) w.WriteNullValue(); else j.Write(w);
                w.WriteEndArray();
                break;
            case Type.OBJECT:
                w.WriteStartObject();
                for (int i = 0; i < list.Count; i++)
                {
                    w.WritePropertyName(i < keys.Count ? keys[i] : "");
                    if (list[i] == null) w.WriteNullValue(); else list[i].Write(w);
                }
                w.WriteEndObject();
                break;
            default: w.WriteNullValue(); break;
        }
    }

    public override string ToString() => print();
}
