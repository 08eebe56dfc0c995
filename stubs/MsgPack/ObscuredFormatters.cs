// Stands in for nothing of the plug-ins: MessagePack formatters that write the anti-cheat types as the plain values they hold.
using MessagePack;
using MessagePack.Formatters;
using CodeStage.AntiCheat.ObscuredTypes;

namespace MsgPack
{
	static class ObscuredFormatters
	{
		public static readonly IMessagePackFormatter[] All = {
			new IntFormatter(), new LongFormatter(), new FloatFormatter(), new BoolFormatter(), new StringFormatter(),
		};

		class IntFormatter : IMessagePackFormatter<ObscuredInt>
		{
			public void Serialize(ref MessagePackWriter w, ObscuredInt v, MessagePackSerializerOptions o) { w.Write((int)v); }
			public ObscuredInt Deserialize(ref MessagePackReader r, MessagePackSerializerOptions o) { return r.ReadInt32(); }
		}

		class LongFormatter : IMessagePackFormatter<ObscuredLong>
		{
			public void Serialize(ref MessagePackWriter w, ObscuredLong v, MessagePackSerializerOptions o) { w.Write((long)v); }
			public ObscuredLong Deserialize(ref MessagePackReader r, MessagePackSerializerOptions o) { return r.ReadInt64(); }
		}

		class FloatFormatter : IMessagePackFormatter<ObscuredFloat>
		{
			public void Serialize(ref MessagePackWriter w, ObscuredFloat v, MessagePackSerializerOptions o) { w.Write((float)v); }
			public ObscuredFloat Deserialize(ref MessagePackReader r, MessagePackSerializerOptions o) { return r.ReadSingle(); }
		}

		class BoolFormatter : IMessagePackFormatter<ObscuredBool>
		{
			public void Serialize(ref MessagePackWriter w, ObscuredBool v, MessagePackSerializerOptions o) { w.Write((bool)v); }
			public ObscuredBool Deserialize(ref MessagePackReader r, MessagePackSerializerOptions o) { return r.ReadBoolean(); }
		}

		class StringFormatter : IMessagePackFormatter<ObscuredString>
		{
			public void Serialize(ref MessagePackWriter w, ObscuredString v, MessagePackSerializerOptions o) { w.Write((string)v); }
			public ObscuredString Deserialize(ref MessagePackReader r, MessagePackSerializerOptions o) { return r.ReadString(); }
		}
	}
}
