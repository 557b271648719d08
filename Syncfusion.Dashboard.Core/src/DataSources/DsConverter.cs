using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Syncfusion.Dashboard.Core.DataSources
{
	/// <summary>
	/// Converts the original data source of a <see cref="DataSource"/>, whose type lives in an assembly
	/// Core does not reference. Writes the object with its "$type"; reads it back as that type when the
	/// type can be found among the loaded assemblies, else keeps the JSON.
	/// </summary>
	public class DsConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType) => true;

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			var token = JToken.FromObject(value, serializer);
			if (token is JObject json && json["$type"] == null)
			{
				var type = value.GetType();
				json.AddFirst(new JProperty("$type", type.FullName + ", " + type.Assembly.GetName().Name));
			}
			token.WriteTo(writer);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			var token = JToken.Load(reader);
			if (token is JObject json && json["$type"]?.Type == JTokenType.String)
			{
				var type = ResolveType((string)json["$type"]);
				if (type != null)
				{
					json.Remove("$type");
					return json.ToObject(type, serializer);
				}
				return json;
			}
			return token is JValue value ? value.Value : token;
		}

		private static Type ResolveType(string name)
		{
			var fullName = name.Split(',')[0].Trim();
			return Type.GetType(name) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
		}
	}
}
