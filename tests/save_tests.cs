/*
 * Tests that write a face into a save, from another save or from a plugin, or reset one, then
 * reload the save. They check the face's values and that the other change forms and the bytes
 * after them are intact. refid_kinds checks the RefID kinds that real_id decodes and how
 * translate_id finds or appends formID array entries.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace FO4Ripper
{
	public class save_tests
	{
		//every change form but the changed one, and the tables after them, as they were
		static void unchanged(save before, save after, uint changed)
		{
			// Forms are matched by formID through real_id, so their place in the list does not
			// matter.
			foreach (save.changeform c in before.changeforms.Where(c => before.real_id(c.id) != changed))
			{
				save.changeform a = after.get(before.real_id(c.id));
				Assert.Equal(c.flags, a.flags);
				// An untouched form is copied from its old offset, so its byte length stays the
				// same.
				Assert.Equal(c.length, a.length);
				Assert.Equal(c.data.ToArray(), a.data.ToArray());
			}
			byte[] b = File.ReadAllBytes(before.path), n = File.ReadAllBytes(after.path);
			// Offsets come from each file's own table, since do_write shifts entries past table[4]
			// by the change forms' growth and entries past table[0] by four bytes per added
			// formID.
			Assert.Equal(b.Skip((int)before.table[5]).Take((int)(before.table[0] - before.table[5])),
				n.Skip((int)after.table[5]).Take((int)(after.table[0] - after.table[5])));
			Assert.Equal(b.Skip((int)before.table[1]), n.Skip((int)after.table[1]));
		}

		static string text(save.changeform c)
		{
			return Encoding.ASCII.GetString(c.data.ToArray());
		}

		[Fact]
		public void save_to_save()
		{
			save source = new save(helpers.copy("source.fos"));
			save target = new save(helpers.copy("target.fos"));
			helpers.transfer(source, 7, target, "79249");

			Assert.EndsWith("target.79249.fos", target.path);
			save s = new save(target.path);
			face f = new face(0x79249, s), from = new face(7, source);
			Assert.Equal(1, f.gender);
			Assert.Equal(0x13746u, f.race1);
			Assert.Equal(0x2C8E4u, f.hclf);
			//Mod.esp is the source's third plugin and the target's second
			Assert.Equal(0x01000900u, f.bclf);
			Assert.Equal(new uint[] { 0xB19F9, 0x12345, 0x01000901 }, f.pnams);
			Assert.Equal(from.qnam, f.qnam);
			Assert.Equal(from.msdks.Concat(from.msdvs), f.msdks.Concat(f.msdvs));
			Assert.Equal(from.fmris, f.fmris);
			Assert.Equal(from.fmrss, f.fmrss);
			Assert.Equal(from.texxs.Select(t => t.value), f.texxs.Select(t => t.value));
			Assert.Equal(from.mrsv, f.mrsv);
			Assert.Equal(from.mwgt, f.mwgt);
			// The rebuilt form's data, read as ASCII, must still end with this marker.
			Assert.EndsWith("CAITPOST", text(s.get(0x79249)));
			unchanged(new save(helpers.copy("target.fos")), s, 0x79249);
		}

		[Fact]
		public void plugin_to_save()
		{
			plugin source = new plugin(helpers.copy("Mod.esp"));
			save target = new save(helpers.copy("source.fos"));
			helpers.transfer(source, 0x01000801, target, "7");

			save s = new save(target.path);
			face f = new face(7, s);
			Assert.Equal(1, f.gender);
			Assert.Equal(0x13746u, f.race1);
			//0x02000902 is added to the formID array, 0x02000901 is there already
			Assert.Equal(0x02000902u, f.ftst);
			Assert.Equal(new uint[] { 0x02000901, 0x12345, 0x11C23C }, f.pnams);
			Assert.Equal(0x412E46u, f.d_outfit);
			// Each QNAM float, times 255 and rounded, must give these bytes.
			Assert.Equal(new byte[] { 128, 64, 255, 0 }, f.qnam.Select(q => (byte)(q * 255 + 0.5)));
			Assert.Equal(source.get_field(source.get(0x01000801), "FMRS").data, f.fmrss[0]);
			unchanged(new save(helpers.copy("source.fos")), s, 7);
		}

		[Fact]
		public void reset()
		{
			//as form_face's Reset Face joins the parts
			save input = new save(helpers.copy("source.fos"));
			input.name = "2F1E";
			Assert.True(new face(0x2F1E, input).reset_face());
			input.write();

			save s = new save(input.path);
			face f = new face(0x2F1E, s);
			Assert.Equal(0u, s.get(0x2F1E).flags & 0x4800);
			Assert.Equal(1, f.gender);
			Assert.Equal(0u, f.hclf);
			Assert.Null(f.mwgt);
			Assert.EndsWith("PIPERPST", text(s.get(0x2F1E)));
			//the compressed player form is copied as it was
			unchanged(new save(helpers.copy("source.fos")), s, 0x2F1E);
		}

		[Fact]
		public void refid_kinds()
		{
			save s = new save(helpers.copy("source.fos"));
			Assert.Equal(0u, s.real_id(0));
			// Kind 0 with value 3 reads formids[2].
			Assert.Equal(0x02000801u, s.real_id(3)); //formID array
			// 0x413746 >> 22 is 1, so the low 22 bits, 0x13746, are the formID.
			Assert.Equal(0x13746u, s.real_id(0x413746)); //first plugin
			// 0x800123 >> 22 is 2, so 0xFF is put back as the top byte.
			Assert.Equal(0xFF000123u, s.real_id(0x800123)); //created

			Assert.Equal(0x413746u, s.translate_id(0x13746, s.masters));
			Assert.Equal(0x800123u, s.translate_id(0xFF000123, s.masters));
			// translate_id returns index + 1, so 0x02000901 sits at formids[1].
			Assert.Equal(2u, s.translate_id(0x02000901, s.masters));
			// Mod.esp is index 1 in this order and master 2 here, giving 0x02000005. That is above
			// 0x3FFFFF and not yet in the array, so it is appended as the fourth entry.
			Assert.Equal(4u, s.translate_id(0x01000005, new List<string> { "Fallout4.esm", "Mod.esp" }));
			Assert.Equal(0x02000005u, s.real_id(4));
		}
	}
}
