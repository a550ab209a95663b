using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FO4Ripper
{
	class plugin : fileio
	{
		public class field
		{
			public string type;
			public byte[] data;

			public field(string type, byte[] data)
			{
				this.type = type;
				this.data = data;
			}
		}

		public class record
		{
			public string type;
			public uint id;
			public List<field> fields = new List<field>();

			public byte[] head; //the 24-byte header as read
			public byte[] raw; //the data as in the file
			public byte[] data; //the data inflated
			public List<record> items; //a group's records and groups
		}

		public List<record> records = new List<record>();
		List<record> items; //the header record and the top groups

		public plugin(string path)
		{
			this.path = path;
			read();
		}

		protected override bool do_read()
		{
			if (Encoding.ASCII.GetString(br.ReadBytes(4)) != "TES4")
				return false;
			read_jump(0);
			items = read_items(br.BaseStream.Length);

			//MAST fields name the masters; the plugin itself comes after them
			foreach (field f in get_fields(records[0], "MAST"))
				masters.Add(Encoding.UTF8.GetString(f.data).TrimEnd('\0'));
			masters.Add(filename);
			return true;
		}

		List<record> read_items(long end)
		{
			List<record> l = new List<record>();
			while (read_pos() < end)
			{
				record r = new record();
				r.head = br.ReadBytes(24);
				r.type = Encoding.ASCII.GetString(r.head, 0, 4);
				int size = BitConverter.ToInt32(r.head, 4);

				if (r.type == "GRUP")
				{
					//a group's size counts its own header
					r.items = read_items(read_pos() + size - 24);
				}
				else
				{
					r.id = BitConverter.ToUInt32(r.head, 12);
					r.raw = r.data = br.ReadBytes(size);
					//compressed: inflated size, then zlib
					if ((BitConverter.ToUInt32(r.head, 8) & 0x00040000) != 0)
						r.data = inflate(r.raw, 4);
					read_fields(r);
					records.Add(r);
				}
				l.Add(r);
			}
			return l;
		}

		void read_fields(record r)
		{
			int pos = 0;
			int big = 0; //an XXXX field holds the size of the next one
			while (pos < r.data.Length)
			{
				string type = Encoding.ASCII.GetString(r.data, pos, 4);
				int size = BitConverter.ToUInt16(r.data, pos + 4) + big;
				pos += 6;
				big = 0;
				if (type == "XXXX")
				{
					big = BitConverter.ToInt32(r.data, pos);
				}
				else
				{
					byte[] d = new byte[size];
					Array.Copy(r.data, pos, d, 0, size);
					r.fields.Add(new field(type, d));
				}
				pos += size;
			}
		}

		protected override bool do_write()
		{
			write_items(items);
			return true;
		}

		void write_items(List<record> l)
		{
			foreach (record r in l)
			{
				int start = write_pos();
				if (r.items != null)
				{
					bw.Write(r.head);
					write_items(r.items);
					int end = write_pos();
					bw.Seek(start + 4, SeekOrigin.Begin);
					bw.Write(end - start);
					bw.Seek(end, SeekOrigin.Begin);
					continue;
				}

				//an untouched record stays as it was; a changed one is written plain
				byte[] d = write_fields(r.fields);
				uint flags = BitConverter.ToUInt32(r.head, 8);
				if (d.SequenceEqual(r.data))
					d = r.raw;
				else
					flags &= 0xfffbffff;

				bw.Write(r.head, 0, 4);
				bw.Write(d.Length);
				bw.Write(flags);
				bw.Write(r.head, 12, 12);
				bw.Write(d);
			}
		}

		static byte[] write_fields(List<field> fields)
		{
			MemoryStream m = new MemoryStream();
			BinaryWriter w = new BinaryWriter(m);
			foreach (field f in fields)
			{
				//a field over 64 KiB gets its size from an XXXX field before it
				if (f.data.Length > 0xFFFF)
				{
					w.Write("XXXX".ToCharArray());
					w.Write((ushort)4);
					w.Write(f.data.Length);
				}
				w.Write(f.type.ToCharArray());
				w.Write((ushort)(f.data.Length > 0xFFFF ? 0 : f.data.Length));
				w.Write(f.data);
			}
			return m.ToArray();
		}

		public record get(uint id)
		{
			return records.Find(r => r.id == id);
		}

		public field get_field(record r, string type)
		{
			return r.fields.Find(f => f.type == type);
		}

		//every field of the types in the list, in record order
		public List<field> get_fields(record r, string types)
		{
			string[] t = types.Split(' ');
			return r.fields.FindAll(f => t.Contains(f.type));
		}

		public void clear_fields(record r, List<field> fields)
		{
			r.fields.RemoveAll(f => fields.Contains(f));
		}

		public void inject_field(record r, string definition, field f)
		{
			inject_field_block(r, definition, new List<field> { f });
		}

		//fields go where the order of types in definition places them, after any of the same types
		public void inject_field_block(record r, string definition, List<field> fields)
		{
			List<string> order = definition.Split(' ').ToList();
			int rank = fields.Max(f => order.IndexOf(f.type));
			int i = r.fields.FindIndex(f => order.IndexOf(f.type) > rank);
			r.fields.InsertRange(i < 0 ? r.fields.Count : i, fields);
		}

		//the formID that names here the form that id names in the file whose list is order
		public override uint translate_id(uint id, List<string> order)
		{
			return (uint)masters.IndexOf(order[(int)(id >> 24)]) << 24 | (id & 0xFFFFFF);
		}
	}
}
