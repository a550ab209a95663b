/*
 * Tests that copy a face into a plugin from a save or from another plugin, then reload the written
 * file. They check the target record's field order and values, and that the other records are
 * unchanged.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace FO4Ripper
{
	public class plugin_tests
	{
		/// <summary>
		/// Space-joined field types of the record with this formID, in file order, so one string
		/// checks both which fields exist and their order.
		/// </summary>
		static string types(plugin p, uint id)
		{
			return string.Join(" ", p.get(id).fields.Select(f => f.type));
		}
		/// <summary>
		/// Reads the i-th field of that type as a uint from its first four bytes.
		/// </summary>
		static uint value(plugin p, uint id, string type, int i = 0)
		{
			return BitConverter.ToUInt32(p.get_fields(p.get(id), type)[i].data, 0);
		}

		[Fact]
		public void save_to_plugin()
		{
			plugin target = new plugin(helpers.copy("Other.esp"));
			helpers.transfer(new save(helpers.copy("source.fos")), 7, target, "3000801");

			Assert.EndsWith("Other.3000801.esp", target.path);
			plugin p = new plugin(target.path);
			Assert.Equal("EDID ACBS RNAM ATKR FULL PNAM PNAM HCLF BCLF MWGT FTST QNAM MSDK MSDV " +
				"TETI TEND TETI TEND MRSV FMRI FMRS", types(p, 0x03000801));
			Assert.Equal(1u, value(p, 0x03000801, "ACBS") & 1); //female, as the source
			Assert.Equal(0x2C8E4u, value(p, 0x03000801, "HCLF"));
			//Mod.esp is the save's third plugin and Other.esp's third master
			Assert.Equal(0x02000900u, value(p, 0x03000801, "BCLF"));
			Assert.Equal(0x02000901u, value(p, 0x03000801, "PNAM", 1));
			plugin before = new plugin(helpers.copy("Other.esp"));
			Assert.Equal(types(before, 0x79249), types(p, 0x79249));
			// records[0] is the TES4 header, so equal data means its MAST fields came through
			// unchanged.
			Assert.Equal(before.records[0].data, p.records[0].data);
		}

		[Fact]
		public void plugin_to_plugin()
		{
			plugin target = new plugin(helpers.copy("Other.esp"));
			helpers.transfer(new plugin(helpers.copy("Mod.esp")), 0x01000801, target, "3000801");

			plugin p = new plugin(target.path);
			Assert.Equal("EDID ACBS RNAM ATKR FULL PNAM PNAM HCLF MWGT FTST QNAM MSDK MSDV " +
				"TETI TEND TETI TEND MRSV FMRI FMRS FMIN", types(p, 0x03000801));
			Assert.Equal(1u, value(p, 0x03000801, "ACBS") & 1);
			Assert.Equal(0x02000901u, value(p, 0x03000801, "PNAM"));
			Assert.Equal(0x12345u, value(p, 0x03000801, "PNAM", 1));
			Assert.Equal(0x02000902u, value(p, 0x03000801, "FTST"));
			Assert.Equal(0.5f, BitConverter.ToSingle(p.get_field(p.get(0x03000801), "FMIN").data, 0));
		}

		[Fact]
		public void compressed_record_and_nested_groups()
		{
			//written untouched, the file is as it was
			plugin target = new plugin(helpers.copy("Mod.esp"));
			string original = target.path;
			// A new name writes to a new path, so the original file stays to compare against.
			target.name = "same";
			target.write();
			Assert.Equal(File.ReadAllBytes(original), File.ReadAllBytes(target.path));

			//a changed compressed record is written plain, and the groups around it grow
			helpers.transfer(new plugin(helpers.copy("Other.esp")), 0x03000801, target, "2F1E");
			plugin p = new plugin(target.path);
			// write_items clears bit 0x00040000 when a record's fields differ from what was read.
			Assert.Equal(0u, BitConverter.ToUInt32(p.get(0x2F1E).head, 8) & 0x00040000);
			Assert.Equal(0x88888u, value(p, 0x2F1E, "HCLF"));
			// The same record IDs in the same order show that the groups were rewritten without
			// losing or adding records.
			Assert.Equal(new plugin(original).records.Select(r => r.id), p.records.Select(r => r.id));
		}
	}
}
