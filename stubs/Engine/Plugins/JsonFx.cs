// Stand-in for JsonFx.Json: reading and writing are handed on to Newtonsoft.Json (enums as names, [JsonIgnore] honoured).
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class JsonIgnoreAttribute : Attribute
	{
	}

	public class JsonDeserializationException : Exception
	{
		readonly int line;
		readonly int column;

		public JsonDeserializationException(string message, int line, int column, Exception innerException) : base(message, innerException)
		{
			this.line = line;
			this.column = column;
		}

		/// <summary>
		/// The source argument is ignored in this stub: line and column come from Newtonsoft's
		/// exception (0 and 0 for other JsonExceptions), whereas JsonFx works them out by walking
		/// the source up to the error's index.
		/// </summary>
		public void GetLineAndColumn(string source, out int line, out int col)
		{
			line = this.line;
			col = column;
		}
	}

	public static class JsonReader
	{
		public static T Deserialize<T>(string value)
		{
			object result = Deserialize(value, typeof(T));
			return result == null ? default(T) : (T)result;
		}

		public static object Deserialize(string value, Type type)
		{
			if (string.IsNullOrEmpty(value))
				return null;
			try
			{
				return JsonConvert.DeserializeObject(value, type, JsonFxSettings.Settings);
			}
			catch (JsonReaderException e)
			{
				throw new JsonDeserializationException(e.Message, e.LineNumber, e.LinePosition, e);
			}
			catch (JsonSerializationException e)
			{
				throw new JsonDeserializationException(e.Message, e.LineNumber, e.LinePosition, e);
			}
			catch (JsonException e)
			{
				throw new JsonDeserializationException(e.Message, 0, 0, e);
			}
		}
	}

	public static class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, JsonFxSettings.Settings);
		}
	}

	static class JsonFxSettings
	{
		internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ContractResolver = new Resolver(),
			Converters = { new StringEnumConverter() }
		};

		class Resolver : DefaultContractResolver
		{
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				if (member.IsDefined(typeof(JsonIgnoreAttribute), true))
					property.Ignored = true;
				return property;
			}
		}
	}
}
