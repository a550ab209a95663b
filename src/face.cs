/*
 * Holds one NPC's face data (gender, races, head parts, morph keys and sliders, tints, weights),
 * read from either a save change form or a plugin NPC record, and writes another face's data into
 * this NPC. The constructor picks read_save or read_plugin by the kind of file passed. copy then
 * routes to to_save or to_plugin by this object's own source and always pulls values from the
 * other face. For saves, read_save records two byte offsets around the face section, so to_save
 * can splice new face bytes between the unchanged head and tail of the change form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace FO4Ripper
{
	class face : streamio
	{
		/// <summary>
		/// Returns whichever of the save or plugin this face was built from, or null when the
		/// constructor set neither.
		/// </summary>
		public fileio source
		{
			get
			{
				if (s != null) return s; else
					return p;
			}
		}

		/// <summary>
		/// At most one of these is set by the constructor, matching the file kind; copy tests s to
		/// pick the writer.
		/// </summary>
		save s = null;
		plugin p = null;

		/// <summary>
		/// Fetched once in the constructor for id; to_save replaces c's data, flags and size in
		/// place, and to_plugin edits r.
		/// </summary>
		save.changeform c = null;
		plugin.record r = null;

		public uint id;
		/// <summary>
		/// 255 marks that no gender was read; to_save then falls back to this NPC's own gender or
		/// clears the flag, and to_plugin leaves the female bit as it was.
		/// </summary>
		public byte gender = 255;

		/// <summary>
		/// Filled from RNAM and ATKR in plugins; zero means none was read, and the writers then
		/// keep the target's own races.
		/// </summary>
		public uint race1;
		public uint race2;

		/// <summary>
		/// Head part form IDs in source order; saves hold them resolved through real_id.
		/// </summary>
		public List<uint> pnams = new List<uint>();
		public uint d_outfit;

		public uint hclf;
		public uint bclf;
		public uint ftst;
		public float fmin;
		/// <summary>
		/// Four floats; in a save each is kept as a byte and scaled to 0.0-1.0 on reading.
		/// </summary>
		public float[] qnam;
		public byte[] mrsv;
		public byte[] mwgt;

		/// <summary>
		/// Parallel lists: msdks[i] pairs with msdvs[i], in both the save and plugin layouts.
		/// </summary>
		public List<uint> msdks = new List<uint>();
		public List<uint> msdvs = new List<uint>();

		/// <summary>
		/// Parallel lists paired by index, one FMRS byte block for each FMRI ID.
		/// </summary>
		public List<uint> fmris = new List<uint>();
		public List<byte[]> fmrss = new List<byte[]>();

		/// <summary>
		/// One tint entry joining a TETI part with its TEND value; formid 0xFFFFFFFF marks an entry
		/// with no form ID, and d is only filled from plugin data.
		/// </summary>
		public class tetitend
		{
			public ushort part;
			public uint formid;
			public float value;
			public ushort d; //megamorph?
		}
		public List<tetitend> texxs = new List<tetitend>();

		/// <summary>
		/// The full list of NPC_ subrecord signatures, passed along with each new field to every
		/// inject_field and inject_field_block call in to_plugin.
		/// </summary>
		string npc_definition = "EDID VMAD OBND PTRN STCP ACBS SNAM INAM VTCK TPLT LTPT LTPC TPTA RNAM SPCT SPLO WNAM "+
			"ANAM ATKR SPOR OCOR GWOR ECOR FCPL RCLR PRKZ PRKR PRPS FTYP NTRM COCT CNTO COED AIDT PKID KSIZ KWDA APPR "+
			"CNAM FULL SHRT DATA DNAM PNAM HCLF BCLF ZNAM GNAM NAM5 NAM6 NAM7 NAM4 MWGT NAM8 CS2H CS2E CS2F CSCR PFRN "+
			"DOFT SOFT DPLT CRIF FTST QNAM MSDK MSDV TETI TEND MRSV FMRI FMRS FMIN ATTX";

		/// <summary>
		/// If f is neither kind, nothing is read and every field keeps its default.
		/// </summary>
		public face(uint i, fileio f)
		{
			id = i;

			if (f is save)
			{
				s = (save)f;
				c = s.get(id);
				read_save();
			}
			else if (f is plugin)
			{
				p = (plugin)f;
				r = p.get(id);
				read_plugin();
			}
		}

		/// <summary>
		/// Set by read_save: the start of the gender/race/face section and the first byte after the
		/// outfit ID. to_save copies everything outside this span unchanged, so read_save must have
		/// run on the same c.data first.
		/// </summary>
		int save_p_face; //1st paragraph
		int save_p_post; //post paragraph

		/// <summary>
		/// Once set by reset_face it stays true for any later to_save call on this object.
		/// </summary>
		bool reset = false;

		/// <summary>
		/// Passing itself as the source rewrites gender and race from the values read earlier,
		/// while the face-part flags are cleared and no face parts are written.
		/// </summary>
		public bool reset_face()
		{
			reset = true;
			return to_save(this);
		}

		/// <summary>
		/// Builds the new change form body in a fresh MemoryStream: bytes up to save_p_face, then
		/// gender, race and face parts, then the outfit ID if flagged, then everything from
		/// save_p_post to the end. Each optional block's flag bit in c.flags is set or cleared to
		/// match what was written, because read_save uses those bits to decide what to parse.
		/// </summary>
		public bool to_save(face fc)
		{
			MemoryStream stream = new MemoryStream();
			bw = new BinaryWriter(stream);
			br = new BinaryReader(c.data);

			read_jump(0);

			stream_copy(save_p_face);

			// The source's gender wins; otherwise this NPC's own gender is written back so its
			// flagged byte is kept.
			if (fc.gender != 255)
			{
				c.flags |= 0x01000000;
				bw.Write(fc.gender);
			}
			else if (gender != 255)
			{
				c.flags |= 0x01000000; //this npc already has no gender to copy to
				bw.Write(gender);
			}
			else
			{
				c.flags &= 0xfeffffff;
			}

			// Source races go through the source file's masters; the fallback writes this NPC's
			// own races back through this save's masters, since read_save stored them resolved.
			if (fc.race1 != 0 || fc.race2 != 0)
			{
				c.flags |= 0x02000000;
				write_save_id(s.translate_id(fc.race1, fc.source.masters));
				write_save_id(s.translate_id(fc.race2, fc.source.masters));
			}
			else if (race1 != 0 || race2 != 0)
			{
				c.flags |= 0x02000000; //this npc already has no race to copy to
				write_save_id(s.translate_id(race1, s.masters));
				write_save_id(s.translate_id(race2, s.masters));
			}
			else
			{
				c.flags &= 0xfdffffff;
			}

			// Reset clears both face-part bits (0x4000 and 0x800); read_save only parses face
			// parts when both are set, so the whole block is dropped.
			if (reset)
			{
				c.flags &= 0xffffb7ff;
			}
			else //copy face data
			{
				c.flags |= 0x00004800; //always enable NpcFaceParts

				//NpcFaceParts
				bw.Write((byte)1); //version 1

				write_save_id(s.translate_id(fc.hclf, fc.source.masters));
				if (s.form_version > 62) //if Fallout 4
					write_save_id(s.translate_id(fc.bclf, fc.source.masters));

				// Each float is scaled to a byte: 0.5 × 255 = 127.5, which Math.Round's default
				// to-even rounding makes 128. Without QNAM, an int 0 writes four zero bytes.
				if (fc.qnam != null)
				{
					bw.Write((byte)Math.Round(fc.qnam[0] * 255));
					bw.Write((byte)Math.Round(fc.qnam[1] * 255));
					bw.Write((byte)Math.Round(fc.qnam[2] * 255));
					bw.Write((byte)Math.Round(fc.qnam[3] * 255));
				}
				else
				{
					bw.Write((int)0);
				}

				write_save_id(s.translate_id(fc.ftst, fc.source.masters));

				// The part count is stored in one byte as count × 4, matching read_save's divide
				// by 4: three parts write 12, and the byte cast wraps once there are more than 63.
				bw.Write((byte)(fc.pnams.Count * 4));
				foreach (uint p in fc.pnams)
					write_save_id(s.translate_id(p, fc.source.masters));

				// Second version byte; read_save only reads the morph key pairs when it is 1.
				bw.Write((byte)1); //version 1

				// Keys and values are written interleaved, so msdvs must hold at least as many
				// entries as msdks.
				bw.Write(fc.msdks.Count);
				for (int i = 0; i < fc.msdks.Count; i++)
				{
					bw.Write(fc.msdks[i]);
					bw.Write(fc.msdvs[i]);
				}

				// fmrss blocks are written as they are, while read_save reads back 36 bytes per
				// entry.
				bw.Write(fc.fmris.Count);
				for (int i = 0; i < fc.fmris.Count; i++)
				{
					bw.Write(fc.fmris[i]);
					bw.Write(fc.fmrss[i]);
				}

				// te.d has no slot in the save layout and is dropped.
				bw.Write(fc.texxs.Count);
				foreach (tetitend te in fc.texxs)
				{
					bw.Write(te.part);
					bw.Write(te.formid);
					bw.Write(te.value);
				}

				if (fc.mrsv != null)
				{
					// The count is in 4-byte units, so 8 bytes of MRSV write a count of 2.
					bw.Write(fc.mrsv.Length/4);
					bw.Write(fc.mrsv);
				}
				else
				{
					bw.Write((int)0);
				}

				if (fc.mwgt != null)
				{
					bw.Write(fc.mwgt);
				}
				else
				{
					// Without MWGT, three default floats (0.334, 0.333, 0.333) fill the 12 bytes
					// read_save expects.
					bw.Write((float)0.334);
					bw.Write((float)0.333);
					bw.Write((float)0.333);
				}


			}

			// The outfit ID is written back exactly as read, without translation, since it belongs
			// to this save.
			if ((c.flags & 0x00001000) == 0x00001000)
			{
				write_save_id(d_outfit);
			}


			// Skip the old face section in the source data and copy the untouched tail.
			read_jump(save_p_post);
			stream_copy((int)br.BaseStream.Length - read_pos());

			// Size and data are replaced together, so the change form records the new length.
			c.size = write_pos();
			c.data = stream;

			return true;
		}

		/// <summary>
		/// Edits record r in place: it updates the ACBS flags, replaces the race fields, clears
		/// every face subrecord and then injects the source's values, translating form IDs through
		/// the source's masters. Zero or null source values are skipped, so the target ends up
		/// without those fields.
		/// </summary>
		public bool to_plugin(face fc)
		{
			//ACBS - set flags 
			plugin.field c_acbs = p.get_field(r, "ACBS");
			uint flags = BitConverter.ToUInt32(c_acbs.data, 0);
			flags |= 0x00000004; //Doesn't use stats template
			// The source's gender sets the female bit; 255 (unknown) leaves it as it was.
			if (fc.gender == 1)
				flags |= 0x00000001; //Female
			else if (fc.gender == 0) //explicitly male
				flags &= 0xfffffffe;
			BitConverter.GetBytes(flags).CopyTo(c_acbs.data, 0);


			//RACE
			if (fc.race1 != 0)
			{
				//race
				p.clear_fields(r, p.get_fields(r, "RNAM"));
				// Old RNAM fields were just cleared, so the injected one replaces them; a zero
				// source race keeps the target's race.
				p.inject_field(r, npc_definition, new plugin.field("RNAM", 
					BitConverter.GetBytes(p.translate_id(fc.race1,fc.source.masters))));
			}

			if (fc.race2 != 0)
			{
				//attacker race
				p.clear_fields(r, p.get_fields(r, "ATKR"));
				p.inject_field(r, npc_definition, new plugin.field("ATKR",
					BitConverter.GetBytes(p.translate_id(fc.race2,fc.source.masters))));
			}

			
			//REFR by face data
			p.clear_fields(r, p.get_fields(r, "PNAM HCLF BCLF MWGT FTST QNAM MSDK MSDV "+
				"TETI TEND MRSV FMRI FMRS FMIN"));
			//(does not pass eyes, hair, beard as they are separate objects)


			//copy face data
			if (fc.hclf != 0)
			{
				// All face subrecords were cleared above, so each of these is written only when
				// the source value is nonzero or non-null.
				p.inject_field(r, npc_definition, new plugin.field("HCLF", 
					BitConverter.GetBytes(p.translate_id(fc.hclf, fc.source.masters))));
			}
			if (fc.bclf != 0)
			{
				p.inject_field(r, npc_definition, new plugin.field("BCLF",
					BitConverter.GetBytes(p.translate_id(fc.bclf,fc.source.masters))));
			}
			if (fc.ftst != 0)
			{
				p.inject_field(r, npc_definition, new plugin.field("FTST", 
					BitConverter.GetBytes(p.translate_id(fc.ftst,fc.source.masters))));
			}

			if (fc.fmin != 0)
			{
				p.inject_field(r, npc_definition, new plugin.field("FMIN", //FaceMorph 
					BitConverter.GetBytes(fc.fmin)));
			}

			// Each source head part other than the two listed IDs becomes its own PNAM, translated
			// into the target's masters.
			foreach (uint i in fc.pnams)
			{
				//Bolted on, just use our face and not theirs
				if (i != 0x0011C23C && i != 0x000B19F9)
				{
					p.inject_field(r, npc_definition, new plugin.field("PNAM",
						BitConverter.GetBytes(p.translate_id(i, fc.source.masters))));
				}
			}

			if (fc.mwgt != null)
			{
				p.inject_field(r, npc_definition, new plugin.field("MWGT",
					fc.mwgt));
			}

			if (fc.mrsv != null)
			{
				p.inject_field(r, npc_definition, new plugin.field("MRSV",
					fc.mrsv));
			}

			if (fc.qnam != null)
			{
				// QNAM holds the four floats at offsets 0, 4, 8 and 12 of 16 bytes.
				byte[] d = new byte[16];
				BitConverter.GetBytes(fc.qnam[0]).CopyTo(d, 0);
				BitConverter.GetBytes(fc.qnam[1]).CopyTo(d, 4);
				BitConverter.GetBytes(fc.qnam[2]).CopyTo(d, 8);
				BitConverter.GetBytes(fc.qnam[3]).CopyTo(d, 12);
				p.inject_field(r, npc_definition, new plugin.field("QNAM", d));
			}

			List<plugin.field> block;
			// Each FMRI/FMRS pair goes in as its own two-field block, so the two stay adjacent.
			for (int i = 0; i < fc.fmris.Count; i++)
			{
				block = new List<plugin.field>();
				block.Add(new plugin.field("FMRI", BitConverter.GetBytes(fc.fmris[i])));
				block.Add(new plugin.field("FMRS", fc.fmrss[i]));
				p.inject_field_block(r, npc_definition, block);
			}

			if (fc.msdks.Count > 0)
			{
				// MSDK and MSDV are packed arrays of 4-byte values: three keys give 12 bytes. Both
				// are written only when there is at least one key.
				byte[] d = new byte[fc.msdks.Count * 4];
				for (int i = 0; i < fc.msdks.Count; i++)
				{
					BitConverter.GetBytes(fc.msdks[i]).CopyTo(d, i * 4);
				}
				p.inject_field(r, npc_definition, new plugin.field("MSDK", d));

				d = new byte[fc.msdvs.Count * 4];
				for (int i = 0; i < fc.msdvs.Count; i++)
				{
					BitConverter.GetBytes(fc.msdvs[i]).CopyTo(d, i * 4);
				}
				p.inject_field(r, npc_definition, new plugin.field("MSDV", d));
			}


			block = new List<plugin.field>();

			for (int i = 0; i < fc.texxs.Count; i++)
			{
				tetitend te = fc.texxs[i];

				byte[] TETI = new byte[4];
				byte[] TEND;

				// TETI bytes 0-1 hold a type and bytes 2-3 the part. Type 2 pairs with a one-byte
				// TEND; type 1 pairs with a seven-byte TEND that holds the value, the form ID and
				// d.
				BitConverter.GetBytes(te.part).CopyTo(TETI, 2);

				if (te.formid == 0xFFFFFFFF)
				{
					BitConverter.GetBytes((ushort)0x0002).CopyTo(TETI, 0);
					TEND = new byte[1];
				}
				else
				{
					BitConverter.GetBytes((ushort)0x0001).CopyTo(TETI, 0);
					TEND = new byte[1*1+4+2];
					BitConverter.GetBytes(te.formid).CopyTo(TEND, 1);
					BitConverter.GetBytes(te.d).CopyTo(TEND, 5);
				}
				
				// The value is stored as a percentage byte: 0.35 becomes 35, which read_plugin
				// divides back by 100.
				TEND[0] = (byte)Math.Round(te.value * 100);

				// Entries whose part is 0xFFFF are encoded but never added.
				if (te.part != 0xFFFF)
				{
					block.Add(new plugin.field("TETI", TETI));
					block.Add(new plugin.field("TEND", TEND));
				}
			}

			// All tint pairs go in as one block, kept in source order.
			if (block.Count > 0)
			{
				p.inject_field_block(r, npc_definition, block);
			}

			


			return true;
		}

		/// <summary>
		/// Both branches choose by this face's own source, so a save or plugin source can feed
		/// either kind of target; the source's kind never changes the path.
		/// </summary>
		public bool copy(face fc)
		{
			if (fc.s != null)
			{
				if (s != null)
					return to_save(fc); //ok
				else
					return to_plugin(fc);
			}
			else
			{
				if (s != null)
					return to_save(fc);
				else
					return to_plugin(fc);
			}
		}

		/// <summary>
		/// Fills fields from the record's subrecords; a missing subrecord leaves its field at its
		/// default (gender 255, zero IDs, null arrays, empty lists).
		/// </summary>
		public bool read_plugin()
		{
			plugin.field f;

			f = p.get_field(r, "ACBS");
			// Gender is bit 0 of the ACBS flags: 1 female, 0 male.
			if (f != null) gender = (byte)(BitConverter.ToUInt32(f.data, 0) & 1);

			f = p.get_field(r, "RNAM");
			if (f != null) race1 = BitConverter.ToUInt32(f.data, 0);

			f = p.get_field(r, "ATKR");
			if (f != null) race2 = BitConverter.ToUInt32(f.data, 0);

			f = p.get_field(r, "HCLF");
			if (f != null) hclf = BitConverter.ToUInt32(f.data, 0);

			f = p.get_field(r, "BCLF");
			if (f != null) bclf = BitConverter.ToUInt32(f.data, 0);

			f = p.get_field(r, "FTST");
			if (f != null) ftst = BitConverter.ToUInt32(f.data, 0);

			f = p.get_field(r, "FMIN");
			if (f != null) fmin = BitConverter.ToSingle(f.data, 0);

			f = p.get_field(r, "MWGT");
			if (f != null) mwgt = f.data;

			f = p.get_field(r, "MRSV");
			if (f != null) mrsv = f.data;

			f = p.get_field(r, "QNAM");
			if (f != null) qnam = new float[] { BitConverter.ToSingle(f.data, 0),
				BitConverter.ToSingle(f.data, 4), BitConverter.ToSingle(f.data, 8),
				BitConverter.ToSingle(f.data, 12) };

			List<plugin.field> l;

			l = p.get_fields(r, "PNAM");
			foreach (plugin.field d in l)
			{
				pnams.Add(BitConverter.ToUInt32(d.data, 0));
			}

			l = p.get_fields(r, "MSDK MSDV");
			// Keys and values are read only when exactly two fields come back. The first is taken
			// as keys and its length sets the count: 12 bytes give 3 pairs.
			if (l.Count == 2)
			{
				int count = l[0].data.Length / 4;
				for (int i = 0; i < count; i++)
				{
					msdks.Add(BitConverter.ToUInt32(l[0].data, i * 4));
					msdvs.Add(BitConverter.ToUInt32(l[1].data, i * 4));
				}
			}

			l = p.get_fields(r, "TETI TEND");
			// Each TETI sets the part of the pending entry, and each TEND finishes it, appends it
			// and starts a new one; two TETIs in a row keep only the later part.
			tetitend te = new tetitend();
			foreach (plugin.field d in l)
			{
				if (d.type == "TETI")
				{
					te.part = BitConverter.ToUInt16(d.data, 2);
				}
				else
				{
					te.value = (float)(d.data[0] / 100.0);

					// A one-byte TEND has no form ID; 0xFFFFFFFF marks that case for to_plugin,
					// which writes it back as type 2. The value byte is a percentage, so 35 reads
					// as 0.35.
					if (d.data.Length > 1)
					{
						te.formid = BitConverter.ToUInt32(d.data, 1);
						te.d = BitConverter.ToUInt16(d.data, 5);
					}
					else
					{
						te.formid = 0xFFFFFFFF; //no formid 
					}

					texxs.Add(te);
					te = new tetitend();
				}
			}

			l = p.get_fields(r, "FMRI FMRS");
			// FMRI and FMRS fill separate lists and pair up only by index.
			foreach (plugin.field d in l)
			{
				if (d.type == "FMRI")
				{
					fmris.Add(BitConverter.ToUInt32(d.data, 0));
				}
				else if (d.type == "FMRS")
				{
					fmrss.Add(d.data);
				}
			}


			//stuff not looked at isn't covered by this read/to_plugin section:
			//(eyes/hair)
			//(skin)
			//(template - traits/stats/factions/spells/ai/items)

			return true;
		}

		/// <summary>
		/// Parses the change form data from its start, using c.flags to know which blocks are
		/// present; the blocks before the face section are skipped, not stored. It must run before
		/// to_save, which depends on the two offsets set here.
		/// </summary>
		public bool read_save()
		{
			br = new BinaryReader(c.data);
			read_jump(0);

			// Each set flag marks a block to skip. Its size is either fixed (20, 3 or 32) or read
			// from a leading byte or ushort, and the 32-byte skip needs both bits of 0x208.
			if ((c.flags & 0x00000002) == 0x00000002) read_step(20);
			if ((c.flags & 0x00000040) == 0x00000040) read_step(br.ReadByte());
			if ((c.flags & 0x00000020) == 0x00000020) read_step(br.ReadUInt16());
			if ((c.flags & 0x00000400) == 0x00000400) read_step(3);
			if ((c.flags & 0x00000208) == 0x00000208) read_step(32);

			save_p_face = read_pos();

			if ((c.flags & 0x01000000) == 0x01000000)
				this.gender = br.ReadByte();

			if ((c.flags & 0x02000000) == 0x02000000)
			{
				this.race1 = s.real_id(read_save_id());
				this.race2 = s.real_id(read_save_id());
			}

			// Face parts are read only when both bits of 0x4800 are set.
			if ((c.flags & 0x00004800) == 0x00004800)
			{
				//NpcFaceParts
				read_step(1); //version
				hclf = s.real_id(read_save_id());
				if (s.form_version > 62) //if fallout 4
					bclf = s.real_id(read_save_id());

				byte[] qnamr = br.ReadBytes(4);
				// Each byte maps to 0.0-1.0, so 128 reads as about 0.502.
				qnam = new float[] { (float)(qnamr[0]/255.000), (float)(qnamr[1] / 255.000), (float)(qnamr[2] / 255.000), (float)(qnamr[3] / 255.000) };

				ftst = s.real_id(read_save_id());

				// The count byte holds parts × 4, so 12 means 3 parts.
				int count = br.ReadByte() / 4;
				while (count-- > 0)
					pnams.Add(s.real_id(read_save_id()));

				int version = br.ReadByte();

				// Morph key pairs exist only in version 1; with any other version the reader goes
				// straight to the FMRI count.
				if (version == 1)
				{
					count = br.ReadInt32();
					while (count -- > 0 )
					{
						msdks.Add(br.ReadUInt32());
						msdvs.Add(br.ReadUInt32());
					}
				}

				count = br.ReadInt32();
				while (count-- > 0)
				{
					fmris.Add(br.ReadUInt32());
					// Each FMRS entry is a fixed 36 bytes, nine 4-byte values.
					fmrss.Add(br.ReadBytes(4 * 9));
				}

				count = br.ReadInt32();
				while (count-- > 0)
				{
					tetitend te = new tetitend();
					te.part = br.ReadUInt16();
					te.formid = br.ReadUInt32();
					te.value = br.ReadSingle();
					te.d = 0;
					texxs.Add(te);
				}

				count = br.ReadInt32();
				// A zero count leaves mrsv null, so to_save writes a zero count back.
				if (count > 0)
					mrsv = br.ReadBytes(count * 4);

				// MWGT is always 12 bytes here, matching what to_save writes.
				mwgt = br.ReadBytes(3 * 4);
				
			}

			if ((c.flags & 0x00001000) == 0x00001000)
			{
				// Read as stored, without real_id, because to_save writes it back into the same
				// save unchanged.
				d_outfit = read_save_id();
			}

			//the rest should be the same between copies:
			//OPTIONAL - NpcTemplate aka ACBS (8 bytes)
			//OPTIONAL - NpcObjects aka inventory
			//OPTIONAL - NpcAttackData 8 KF
			//TintMasks aka FaceGen Skin Color
			//TNAM? TAMRIEL only
			//Skin form id
			//OPTIONAL? PackageData
			//AI Data
			//if INI::NpcFaceGen::GenerateUniqueIf ($forceFaceGen) ExtraData::GeneratedFaceDataType

			save_p_post = read_pos();
			return true;
		}

	}
}
