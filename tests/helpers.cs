using System;
using System.IO;
using Xunit;

namespace FO4Ripper
{
	static class helpers
	{
		//a sample from data/, alone in a new folder, so that written files don't meet
		public static string copy(string name)
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			File.Copy(Path.Combine("data", name), Path.Combine(dir, name));
			return Path.Combine(dir, name);
		}

		//Transfer Face, as form_face joins the parts
		public static void transfer(fileio input, uint input_id, fileio output, string output_id)
		{
			output.name = output_id;
			face fin = new face(input_id, input);
			face fout = new face(Convert.ToUInt32(output.name, 16), output);
			Assert.True(fout.copy(fin));
			output.write();
		}
	}
}
