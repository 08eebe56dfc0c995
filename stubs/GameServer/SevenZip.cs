// Part of the game server's stand-in: writes a 7z archive (Copy method, one folder a file), the form
// in which the asset server hands out its packages (NAME.vN.cmp holding NAME.dat) and scenarios.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
	public static class SevenZip
	{
		public static byte[] Store(string name, byte[] data)
		{
			return Store(new List<KeyValuePair<string, byte[]>> { new KeyValuePair<string, byte[]>(name, data) });
		}

		public static byte[] Store(IList<KeyValuePair<string, byte[]>> files)
		{
			ulong n = (ulong)files.Count;
			var packed = new MemoryStream();
			var header = new MemoryStream();
			header.WriteByte(0x01);                       // Header
			header.WriteByte(0x04);                       // MainStreamsInfo
			header.WriteByte(0x06); Number(header, 0); Number(header, n);      // PackInfo: pos 0, a stream a file
			header.WriteByte(0x09);
			foreach (var f in files) { Number(header, (ulong)f.Value.Length); packed.Write(f.Value, 0, f.Value.Length); }
			header.WriteByte(0x00);
			header.WriteByte(0x07); header.WriteByte(0x0B); Number(header, n); header.WriteByte(0x00); // a folder a file
			foreach (var f in files) { Number(header, 1); header.WriteByte(0x01); header.WriteByte(0x00); }  // 1 coder: Copy
			header.WriteByte(0x0C);
			foreach (var f in files) Number(header, (ulong)f.Value.Length);
			header.WriteByte(0x00);
			header.WriteByte(0x08); header.WriteByte(0x0A); header.WriteByte(0x01);   // SubStreamsInfo: the files' CRCs
			foreach (var f in files) header.Write(System.BitConverter.GetBytes(Crc(f.Value)), 0, 4);
			header.WriteByte(0x00);
			header.WriteByte(0x00);                       // end of MainStreamsInfo
			header.WriteByte(0x05); Number(header, n);    // FilesInfo
			var names = new MemoryStream();
			foreach (var f in files) { byte[] u = Encoding.Unicode.GetBytes(f.Key + "\0"); names.Write(u, 0, u.Length); }
			header.WriteByte(0x11); Number(header, (ulong)names.Length + 1); header.WriteByte(0x00);
			names.WriteTo(header);
			header.WriteByte(0x00);                       // end of FilesInfo
			header.WriteByte(0x00);                       // end of Header
			byte[] next = header.ToArray();
			byte[] data = packed.ToArray();

			var start = new MemoryStream();
			var w = new BinaryWriter(start);
			w.Write((ulong)data.Length); w.Write((ulong)next.Length); w.Write(Crc(next));
			byte[] startHeader = start.ToArray();

			var archive = new MemoryStream();
			archive.Write(new byte[] { (byte)'7', (byte)'z', 0xBC, 0xAF, 0x27, 0x1C, 0, 4 }, 0, 8);
			new BinaryWriter(archive).Write(Crc(startHeader));
			archive.Write(startHeader, 0, startHeader.Length);
			archive.Write(data, 0, data.Length);
			archive.Write(next, 0, next.Length);
			return archive.ToArray();
		}

		static uint Crc(byte[] bytes)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in bytes)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			return ~crc;
		}

		// 7z's variable-length number: as many leading one bits in the first byte as bytes follow.
		static void Number(Stream s, ulong v)
		{
			for (int i = 0; i < 8; i++)
			{
				if (v < (1UL << (7 * (i + 1))))
				{
					s.WriteByte((byte)((0xFF << (8 - i)) | (int)(v >> (8 * i))));
					for (int b = 0; b < i; b++) s.WriteByte((byte)(v >> (8 * b)));
					return;
				}
			}
			s.WriteByte(0xFF);
			for (int b = 0; b < 8; b++) s.WriteByte((byte)(v >> (8 * b)));
		}
	}
}
