// Stand-in for the JSONObject Unity plug-in: the members the game calls, with the parsing handed to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	private readonly JsonElement element;
	private readonly Dictionary<string, JSONObject> fields = new Dictionary<string, JSONObject>();

	/// <summary>Array elements (empty for anything but an array).</summary>
	public List<JSONObject> list = new List<JSONObject>();

	/// <summary>Number value (0 for anything but a number).</summary>
	public float n;

	/// <summary>String value (null for anything but a string).</summary>
	public string str;

	public JSONObject(string json) : this(JsonDocument.Parse(json).RootElement)
	{
	}

	private JSONObject(JsonElement element)
	{
		this.element = element;
		switch (element.ValueKind)
		{
		case JsonValueKind.Object:
			foreach (JsonProperty property in element.EnumerateObject())
			{
				fields[property.Name] = new JSONObject(property.Value);
			}
			break;
		case JsonValueKind.Array:
			foreach (JsonElement item in element.EnumerateArray())
			{
				list.Add(new JSONObject(item));
			}
			break;
		case JsonValueKind.Number:
			n = element.GetSingle();
			break;
		case JsonValueKind.String:
			str = element.GetString();
			break;
		}
	}

	public JSONObject this[string name]
	{
		get { return GetField(name); }
	}

	public JSONObject this[int index]
	{
		get { return list[index]; }
	}

	public JSONObject GetField(string name)
	{
		JSONObject field;
		return fields.TryGetValue(name, out field) ? field : null;
	}

	/// <summary>The JSON text of this value (a string keeps its quotes).</summary>
	public override string ToString()
	{
		return element.GetRawText();
	}
}
