// Stands in for the MsgPack plug-in's ObjectPacker in its packing of plain classes that have no parameterless constructor: made blank, their fields set by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;

namespace MsgPack
{
	/// <summary>
	/// The game's classes that have no parameterless constructor nor one whose parameters match their members
	/// (BattleEngine.BGState), which the MessagePack package cannot build: written as a map of
	/// their fields by name (an auto-property's field under the property's name), read into a blank object
	/// whose fields are set from the map, as MsgPack's ObjectPacker does.
	/// </summary>
	class PlainResolver : IFormatterResolver
	{
		public static readonly PlainResolver Instance = new PlainResolver();

		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public IMessagePackFormatter<T> GetFormatter<T>()
		{
			var t = typeof(T);
			bool take = t.IsClass && !t.IsAbstract && t.Assembly == typeof(PlainResolver).Assembly && !typeof(Delegate).IsAssignableFrom(t)
				&& t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null;
			// Those whose constructor matches their members are left to the package.
			if (take) try { ContractlessStandardResolverAllowPrivate.Instance.GetFormatter<T>(); take = false; } catch (Exception) { }
			return take ? new Formatter<T>() : null;
		}

		class Formatter<T> : IMessagePackFormatter<T>
		{
			readonly Dictionary<string, FieldInfo> fields = new Dictionary<string, FieldInfo>();

			public Formatter()
			{
				for (Type t = typeof(T); t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Fields))
					{
						string name = f.Name.StartsWith("<") ? f.Name.Substring(1, f.Name.IndexOf('>') - 1) : f.Name;
						if (!fields.ContainsKey(name)) fields[name] = f;
					}
			}

			public void Serialize(ref MessagePackWriter writer, T value, MessagePackSerializerOptions options)
			{
				if (value == null) { writer.WriteNil(); return; }
				writer.WriteMapHeader(fields.Count);
				foreach (var f in fields)
				{
					writer.Write(f.Key);
					MessagePackSerializer.Serialize(f.Value.FieldType, ref writer, f.Value.GetValue(value), options);
				}
			}

			public T Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
			{
				if (reader.TryReadNil()) return default(T);
				object o = RuntimeHelpers.GetUninitializedObject(typeof(T));
				int count = reader.ReadMapHeader();
				for (int i = 0; i < count; i++)
				{
					FieldInfo f;
					if (fields.TryGetValue(reader.ReadString(), out f)) f.SetValue(o, MessagePackSerializer.Deserialize(f.FieldType, ref reader, options));
					else reader.Skip();
				}
				return (T)o;
			}
		}
	}
}
