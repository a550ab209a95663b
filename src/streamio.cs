using System.IO;
using System.IO.Compression;

namespace FO4Ripper
{
	abstract class streamio
	{
		protected BinaryReader br;
		protected BinaryWriter bw;

		protected void read_jump(int pos)
		{
			br.BaseStream.Position = pos;
		}
		protected void read_step(int count)
		{
			br.BaseStream.Position += count;
		}
		protected int read_pos()
		{
			return (int)br.BaseStream.Position;
		}
		protected int write_pos()
		{
			return (int)bw.BaseStream.Position;
		}

		//copies count bytes from the reader to the writer
		protected void stream_copy(int count)
		{
			bw.Write(br.ReadBytes(count));
		}

		//a save's RefID: 3 bytes, most significant first
		protected uint read_save_id()
		{
			byte[] b = br.ReadBytes(3);
			return (uint)(b[0] << 16 | b[1] << 8 | b[2]);
		}
		protected void write_save_id(uint id)
		{
			bw.Write((byte)(id >> 16));
			bw.Write((byte)(id >> 8));
			bw.Write((byte)id);
		}

		//zlib data from offset: 2-byte header, deflate, Adler-32 (ignored)
		protected static byte[] inflate(byte[] data, int offset)
		{
			MemoryStream o = new MemoryStream();
			using (DeflateStream z = new DeflateStream(new MemoryStream(data, offset + 2, data.Length - offset - 2), CompressionMode.Decompress))
				z.CopyTo(o);
			return o.ToArray();
		}
	}
}
