// Stands in for Prime31's Json helper: hands on to System.Text.Json, public fields included.
using System.Text.Json;

namespace Prime31
{
	public static class Json
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string encode(object obj)
		{
			return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), options);
		}

		public static string jsonEncode(object obj)
		{
			return encode(obj);
		}

		public static T decode<T>(string json)
		{
			return string.IsNullOrEmpty(json) ? default(T) : JsonSerializer.Deserialize<T>(json, options);
		}
	}
}
