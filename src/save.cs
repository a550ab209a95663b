using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FO4Ripper
{
	/// <summary>
	/// A save game: only the change forms and the formID array are parsed, and writing copies
	/// everything else from the file as read.
	/// </summary>
	class save : fileio
	{
		public class changeform
		{
			public uint id; //RefID
			public uint flags;
			public int type; //low 6 bits of the type byte; NPC_ is 9
			public byte version;
			public MemoryStream data; //inflated
			public int size;

			public MemoryStream original; //data as read; a rebuilt form has other data
			public int offset;
			public int length; //bytes in the file
		}

		public List<changeform> changeforms = new List<changeform>();
		public byte form_version;

		int table_pos;
		public uint[] table = new uint[25]; //file location table
		int changeforms_end;

		List<uint> formids = new List<uint>();
		int formids_read;

		public save(string path)
		{
			this.path = path;
			read();
		}

		protected override bool do_read()
		{
			if (Encoding.ASCII.GetString(br.ReadBytes(12)) != "FO4_SAVEGAME")
				return false;
			//the header ends with the screenshot's width and height
			read_step(br.ReadInt32() - 8);
			// The screenshot takes four bytes per pixel, so 320 by 192 gives 245760 bytes.
			read_step(br.ReadInt32() * br.ReadInt32() * 4);

			form_version = br.ReadByte();
			read_step(br.ReadUInt16()); //game version

			int info = br.ReadInt32();
			// info counts from the end of its own four bytes.
			table_pos = read_pos() + info;
			for (int i = br.ReadByte(); i > 0; i--)
				masters.Add(Encoding.UTF8.GetString(br.ReadBytes(br.ReadUInt16())));

			read_jump(table_pos);
			for (int i = 0; i < table.Length; i++)
				table[i] = br.ReadUInt32();

			read_jump((int)table[4]);
			for (uint i = 0; i < table[9]; i++)
			{
				changeform c = new changeform();
				c.offset = read_pos();
				c.id = read_save_id();
				c.flags = br.ReadUInt32();
				int type = br.ReadByte();
				c.type = type & 0x3F;
				c.version = br.ReadByte();

				//the top 2 bits give the width of both lengths
				int length1 = read_length(type >> 6);
				// length1 is the stored size, and a nonzero length2 marks the data as compressed.
				// Type byte 0x49 gives width 1 (two-byte lengths) and type 9.
				int length2 = read_length(type >> 6);
				byte[] d = br.ReadBytes(length1);
				if (length2 > 0) d = inflate(d, 0);

				c.data = c.original = new MemoryStream(d);
				c.size = d.Length;
				// length covers the whole form as stored, header included, so an unchanged form
				// can be copied whole.
				c.length = read_pos() - c.offset;
				changeforms.Add(c);
			}
			changeforms_end = read_pos();

			read_jump((int)table[0]);
			formids_read = br.ReadInt32();
			for (int i = 0; i < formids_read; i++)
				formids.Add(br.ReadUInt32());
			return true;
		}

		int read_length(int width)
		{
			if (width == 0) return br.ReadByte();
			if (width == 1) return br.ReadUInt16();
			return br.ReadInt32();
		}
		void write_length(int length, int width)
		{
			if (width == 0) bw.Write((byte)length);
			else if (width == 1) bw.Write((ushort)length);
			else bw.Write(length);
		}

		protected override bool do_write()
		{
			read_jump(0);
			stream_copy((int)table[4]);

			foreach (changeform c in changeforms)
			{
				// This is a reference comparison: a form whose data was never replaced is copied
				// byte for byte.
				if (c.data == c.original)
				{
					read_jump(c.offset);
					stream_copy(c.length);
					continue;
				}
				//a rebuilt form is written plain (length2 = 0)
				int width = c.size > 0xFFFF ? 2 : c.size > 0xFF ? 1 : 0;
				write_save_id(c.id);
				bw.Write(c.flags);
				bw.Write((byte)(c.type | width << 6));
				bw.Write(c.version);
				write_length(c.size, width);
				write_length(0, width);
				bw.Write(c.data.ToArray(), 0, c.size);
			}
			// This is how far everything after the change forms shifts; it is negative when
			// rebuilt forms shrink.
			int moved = write_pos() - changeforms_end;

			read_jump(changeforms_end);
			stream_copy((int)table[0] - changeforms_end);

			bw.Write(formids.Count);
			foreach (uint f in formids)
				bw.Write(f);
			int added = formids.Count - formids_read;

			// Skip the old count and entries, since the new array was written above.
			read_jump((int)table[0] + 4 + formids_read * 4);
			stream_copy((int)br.BaseStream.Length - read_pos());

			//offsets past the change forms move with them, and past the formID array with it
			bw.Seek(table_pos, SeekOrigin.Begin);
			// table[0] itself moves only by moved, because the formID array grows after its own
			// start.
			for (int i = 0; i < 6; i++)
				bw.Write((uint)(table[i] + (table[i] > table[4] ? moved : 0) + (table[i] > table[0] ? added * 4 : 0)));
			return true;
		}

		//the formID that a RefID names
		public uint real_id(uint refid)
		{
			// A RefID's top two of 24 bits give its kind and the low 22 its value: 3 names the
			// third array entry, 0x413746 names 0x13746, and 0x800123 names 0xFF000123.
			uint value = refid & 0x3FFFFF;
			switch (refid >> 22)
			{
				// Array indices start at 1; 0 is the null RefID.
				case 0: return value == 0 ? 0 : formids[(int)value - 1];
				case 1: return value;
				case 2: return 0xFF000000 | value;
			}
			return refid; //unknown
		}

		public changeform get(uint id)
		{
			// Null when no change form has that formID.
			return changeforms.Find(c => real_id(c.id) == id);
		}

		//the RefID that names here the form that id names in the file whose list is order
		public override uint translate_id(uint id, List<string> order)
		{
			if (id == 0) return 0;
			if (id >> 24 == 0xFF) return 0x800000 | (id & 0x3FFFFF); //created in game

			// The plugin index is remapped by name, from its place in order to its place in this
			// save's masters.
			uint formid = (uint)masters.IndexOf(order[(int)(id >> 24)]) << 24 | (id & 0xFFFFFF);
			if (formid <= 0x3FFFFF) return 0x400000 | formid; //first plugin

			// New formIDs are appended, so existing RefIDs keep their indices; do_write stores the
			// grown array.
			if (!formids.Contains(formid)) formids.Add(formid);
			return (uint)formids.IndexOf(formid) + 1;
		}
	}
}
