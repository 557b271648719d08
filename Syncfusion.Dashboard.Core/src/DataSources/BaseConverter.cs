using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Syncfusion.Dashboard.Core.Connection;

namespace Syncfusion.Dashboard.Core.DataSources
{
	/// <summary>
	/// Converts an item that belongs to a dashboard. Writes the item's settable and JSON-marked members,
	/// leaving out the back-reference to its <see cref="DashboardContainer"/> and live connections; reads
	/// them into a new item built for the dashboard given as the serializer's context (a new one otherwise).
	/// Lazily created lists are written as their values and filled in place when read.
	/// </summary>
	/// <typeparam name="T">The base type of the items this converter handles.</typeparam>
	public class BaseConverter<T> : JsonConverter where T : class
	{
		public override bool CanConvert(Type objectType) => typeof(T).IsAssignableFrom(objectType);

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			writer.WriteStartObject();
			foreach (var property in Members(serializer, value.GetType()))
			{
				var member = Unwrap(property.ValueProvider.GetValue(value));
				if (member == null && property.NullValueHandling == NullValueHandling.Ignore)
				{
					continue;
				}
				writer.WritePropertyName(property.PropertyName);
				if (property.Converter != null && member != null)
				{
					property.Converter.WriteJson(writer, member, serializer);
				}
				else
				{
					serializer.Serialize(writer, member);
				}
			}
			writer.WriteEndObject();
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
			{
				return null;
			}
			var json = JObject.Load(reader);
			var target = existingValue;
			if (target == null)
			{
				var dashboard = serializer.Context.Context as DashboardContainer;
				target = objectType.GetConstructor(new[] { typeof(DashboardContainer) }) != null
					? Activator.CreateInstance(objectType, dashboard ?? DashboardContainer.New())
					: Activator.CreateInstance(objectType);
			}
			foreach (var property in Members(serializer, objectType))
			{
				if (!json.TryGetValue(property.PropertyName, out var token))
				{
					continue;
				}
				var current = property.ValueProvider.GetValue(target);
				var lazyValue = Unwrap(current);
				if (current != null && !ReferenceEquals(current, lazyValue))
				{
					serializer.Populate(token.CreateReader(), lazyValue);
				}
				else if (property.Writable)
				{
					object value;
					if (property.Converter != null && token.Type != JTokenType.Null)
					{
						var tokenReader = token.CreateReader();
						tokenReader.Read();
						value = property.Converter.ReadJson(tokenReader, property.PropertyType, current, serializer);
					}
					else
					{
						value = token.ToObject(property.PropertyType, serializer);
					}
					property.ValueProvider.SetValue(target, value);
				}
			}
			return target;
		}

		private static IEnumerable<JsonProperty> Members(JsonSerializer serializer, Type type)
		{
			var contract = (JsonObjectContract)serializer.ContractResolver.ResolveContract(type);
			return contract.Properties.Where(p => !p.Ignored && p.Readable && (p.Writable || p.HasMemberAttribute)
				&& !typeof(DashboardContainer).IsAssignableFrom(p.PropertyType)
				&& !typeof(ConnectionBase).IsAssignableFrom(p.PropertyType));
		}

		private static object Unwrap(object value)
		{
			var type = value?.GetType();
			return type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Lazy<>)
				? type.GetProperty(nameof(Lazy<object>.Value)).GetValue(value)
				: value;
		}
	}
}
