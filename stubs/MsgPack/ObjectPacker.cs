// Stands in for the MsgPack plug-in's ObjectPacker: hands on to the MessagePack package, objects as maps keyed by member name.
using System;
using System.IO;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;

namespace MsgPack
{
	public class ObjectPacker
	{
		/// <summary>
		/// Fields and settable properties by name (contractless; private ones and private classes
		/// too, as the game packs its own nested request classes and private-set properties),
		/// enums as their numbers, the anti-cheat types as the plain values they hold, classes without
		/// a parameterless constructor as PlainResolver says, and what cannot be rebuilt from data as
		/// OpaqueResolver says.
		/// </summary>
		public static readonly MessagePackSerializerOptions Options = MessagePackSerializerOptions.Standard.WithResolver(
			CompositeResolver.Create(ObscuredFormatters.All, new IFormatterResolver[] {
				OpaqueResolver.Nil, PlainResolver.Instance, ContractlessStandardResolverAllowPrivate.Instance, OpaqueResolver.Abstract }));

		public byte[] Pack(object o)
		{
			return MessagePackSerializer.Serialize(o == null ? typeof(object) : o.GetType(), o, Options);
		}

		public void Pack(Stream s, object o)
		{
			MessagePackSerializer.Serialize(o == null ? typeof(object) : o.GetType(), s, o, Options);
		}

		public T Unpack<T>(byte[] buf)
		{
			return MessagePackSerializer.Deserialize<T>(buf, Options);
		}

		public T Unpack<T>(Stream s)
		{
			return MessagePackSerializer.Deserialize<T>(s, Options);
		}

		public object Unpack(Type type, byte[] buf)
		{
			return MessagePackSerializer.Deserialize(type, buf, Options);
		}
	}
}
