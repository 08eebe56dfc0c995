// Stands in for nothing of the plug-ins: how ObjectPacker treats members that cannot be rebuilt from data (delegates, engine objects, interfaces).
using System;
using MessagePack;
using MessagePack.Formatters;

namespace MsgPack
{
	/// <summary>
	/// Delegates and engine objects are written as nil. Members typed as an interface or an
	/// abstract class are written as the object they hold; reading gives null, as no concrete
	/// type is known.
	/// </summary>
	class OpaqueResolver : IFormatterResolver
	{
		public static readonly OpaqueResolver Nil = new OpaqueResolver(false);
		public static readonly OpaqueResolver Abstract = new OpaqueResolver(true);

		readonly bool abstractTypes;

		OpaqueResolver(bool abstractTypes) { this.abstractTypes = abstractTypes; }

		public IMessagePackFormatter<T> GetFormatter<T>()
		{
			var t = typeof(T);
			bool nil = typeof(Delegate).IsAssignableFrom(t) || typeof(UnityEngine.Object).IsAssignableFrom(t);
			bool take = abstractTypes ? !nil && (t.IsInterface || t.IsAbstract) && t != typeof(object) : nil;
			return take ? new Formatter<T>(nil) : null;
		}

		class Formatter<T> : IMessagePackFormatter<T>
		{
			readonly bool nil;

			public Formatter(bool nil) { this.nil = nil; }

			public void Serialize(ref MessagePackWriter writer, T value, MessagePackSerializerOptions options)
			{
				if (nil || value == null) { writer.WriteNil(); return; }
				MessagePackSerializer.Serialize(value.GetType(), ref writer, value, options);
			}

			public T Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
			{
				reader.Skip();
				return default(T);
			}
		}
	}
}
