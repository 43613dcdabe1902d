// Working replacement for Easy Save 3 (ES3, ES3Settings): keys are saved per file, as JSON written
// by System.Text.Json, each with its type name. A relative file path is resolved under
// Application.persistentDataPath, an absolute one is used as it is; a path given to a call overrides
// the settings' path. Public fields are saved (engine structs such as Vector3/Quaternion/Color as
// their fields only), and multi-dimensional arrays as their lengths plus their items.
// Encryption requested by the settings is not applied: files are stored plainly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;

public class ES3Settings
{
	public string path = "SaveFile.es3";
	public ES3.EncryptionType encryptionType = ES3.EncryptionType.None;
	public string encryptionPassword = "";

	public ES3Settings() { }
	public ES3Settings(string path) { this.path = path; }
	public ES3Settings(ES3.EncryptionType encryptionType, string encryptionPassword) : this(null, encryptionType, encryptionPassword) { }
	public ES3Settings(string path, ES3.EncryptionType encryptionType, string encryptionPassword)
	{
		if (path != null) this.path = path;
		this.encryptionType = encryptionType;
		this.encryptionPassword = encryptionPassword;
	}
}

public static class ES3
{
	public enum EncryptionType { None, AES }

	static readonly JsonSerializerOptions Options = new JsonSerializerOptions
	{
		IncludeFields = true,
		WriteIndented = true,
		Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
		NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
		Converters = { new EngineStructConverter(), new MultiDimArrayConverter() },
	};

	static string FullPath(string filePath, ES3Settings settings)
	{
		string p = filePath ?? settings?.path ?? new ES3Settings().path;
		return Path.IsPathRooted(p) ? p : Path.Combine(Application.persistentDataPath, p);
	}

	static JsonObject ReadFile(string full)
	{
		return File.Exists(full) ? (JsonNode.Parse(File.ReadAllText(full)) as JsonObject ?? new JsonObject()) : null;
	}

	static void WriteFile(string full, JsonObject data)
	{
		string dir = Path.GetDirectoryName(full);
		if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
		File.WriteAllText(full, data.ToJsonString(Options));
	}

	public static void Save<T>(string key, T value, string filePath = null, ES3Settings settings = null)
	{
		string full = FullPath(filePath, settings);
		JsonObject data = ReadFile(full) ?? new JsonObject();
		data[key] = new JsonObject
		{
			["__type"] = (value == null ? typeof(T) : value.GetType()).ToString(),
			["value"] = JsonSerializer.SerializeToNode(value, typeof(T), Options),
		};
		WriteFile(full, data);
	}

	public static T Load<T>(string key, string filePath = null, ES3Settings settings = null)
	{
		string full = FullPath(filePath, settings);
		JsonObject data = ReadFile(full);
		if (data == null) throw new FileNotFoundException("File \"" + full + "\" could not be found.", full);
		if (!data.TryGetPropertyValue(key, out JsonNode entry)) throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + full + "\".");
		JsonNode value = entry?["value"];
		return value == null ? default : value.Deserialize<T>(Options);
	}

	public static T Load<T>(string key, string filePath, T defaultValue, ES3Settings settings = null)
	{
		return KeyExists(key, filePath, settings) ? Load<T>(key, filePath, settings) : defaultValue;
	}

	public static bool FileExists(string filePath = null, ES3Settings settings = null)
	{
		return File.Exists(FullPath(filePath, settings));
	}

	public static bool KeyExists(string key, string filePath = null, ES3Settings settings = null)
	{
		JsonObject data = ReadFile(FullPath(filePath, settings));
		return data != null && data.ContainsKey(key);
	}

	public static void DeleteKey(string key, string filePath = null, ES3Settings settings = null)
	{
		string full = FullPath(filePath, settings);
		JsonObject data = ReadFile(full);
		if (data != null && data.Remove(key)) WriteFile(full, data);
	}

	public static void DeleteFile(string filePath = null, ES3Settings settings = null)
	{
		string full = FullPath(filePath, settings);
		if (File.Exists(full)) File.Delete(full);
	}

	// Engine value types (Vector2/3/4, Quaternion, Color, Rect...): their public instance fields only.
	class EngineStructConverter : JsonConverterFactory
	{
		public override bool CanConvert(Type t) => t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Namespace == "UnityEngine";
		public override JsonConverter CreateConverter(Type t, JsonSerializerOptions o) => (JsonConverter)Activator.CreateInstance(typeof(Fields<>).MakeGenericType(t));

		class Fields<T> : JsonConverter<T>
		{
			static readonly FieldInfo[] fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance);

			public override void Write(Utf8JsonWriter w, T value, JsonSerializerOptions o)
			{
				w.WriteStartObject();
				foreach (FieldInfo f in fields)
				{
					w.WritePropertyName(f.Name);
					JsonSerializer.Serialize(w, f.GetValue(value), f.FieldType, o);
				}
				w.WriteEndObject();
			}

			public override T Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions o)
			{
				object box = default(T);
				while (r.Read() && r.TokenType == JsonTokenType.PropertyName)
				{
					FieldInfo f = typeof(T).GetField(r.GetString());
					r.Read();
					if (f == null) r.Skip();
					else f.SetValue(box, JsonSerializer.Deserialize(ref r, f.FieldType, o));
				}
				return (T)box;
			}
		}
	}

	// Arrays of rank 2 or more (int[,]): {"lengths":[...], "items":[... in row-major order]}.
	class MultiDimArrayConverter : JsonConverterFactory
	{
		public override bool CanConvert(Type t) => t.IsArray && t.GetArrayRank() > 1;
		public override JsonConverter CreateConverter(Type t, JsonSerializerOptions o) => (JsonConverter)Activator.CreateInstance(typeof(Multi<>).MakeGenericType(t));
	}

	class Multi<TArray> : JsonConverter<TArray> where TArray : class
	{
		public override void Write(Utf8JsonWriter w, TArray arr, JsonSerializerOptions o)
		{
			Array value = (Array)(object)arr;
			Type e = value.GetType().GetElementType();
			w.WriteStartObject();
			w.WriteStartArray("lengths");
			for (int d = 0; d < value.Rank; d++) w.WriteNumberValue(value.GetLength(d));
			w.WriteEndArray();
			w.WriteStartArray("items");
			foreach (object item in value) JsonSerializer.Serialize(w, item, e, o);
			w.WriteEndArray();
			w.WriteEndObject();
		}

		public override TArray Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions o)
		{
			JsonObject obj = JsonNode.Parse(ref r).AsObject();
			int[] lengths = obj["lengths"].Deserialize<int[]>(o);
			JsonArray items = obj["items"].AsArray();
			Array a = Array.CreateInstance(t.GetElementType(), lengths);
			int[] idx = new int[lengths.Length];
			for (int n = 0; n < items.Count; n++)
			{
				for (int d = lengths.Length - 1, rest = n; d >= 0; d--) { idx[d] = rest % lengths[d]; rest /= lengths[d]; }
				a.SetValue(items[n].Deserialize(t.GetElementType(), o), idx);
			}
			return (TArray)(object)a;
		}
	}
}
