/*
 * Shared base for save and plugin files. read opens path, sets the reader and stores do_read's
 * result in ready, and write saves through do_write to a new path. translate_id is given an ID and
 * the master list of the file that ID came from.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace FO4Ripper
{
	abstract class fileio : streamio
	{
		public string path;
		public string name = "RIP";

		public List<string> masters = new List<string>();
		public string filename;
		private string ext;

		public bool ready = false;
		public bool read()
		{
			FileInfo p = new FileInfo(path);
			filename = p.Name;
			ext = p.Extension;

			//Load file
			FileStream s;
			try
			{
				s = new FileStream(path, FileMode.Open, FileAccess.Read);
			}
			catch
			{
				MessageBox.Show("Failed to open file:\n\n"+path);
				return false;
			}
			br = new BinaryReader(s);

			ready = do_read();
			return ready;
		}
		public bool write()
		{
			// The name goes before the extension, so "a.fos" with name "7" becomes "a.7.fos"; path
			// itself is updated.
			path = path.Substring(0, path.Length - ext.Length) + "." + name + ext;
			FileStream s = new FileStream(path, FileMode.Create, FileAccess.Write);
			using (bw = new BinaryWriter(s))
			{
				return do_write();
			}
		}

		protected abstract bool do_read();
		protected abstract bool do_write();

		public abstract uint translate_id(uint id, List<string> order);

	}
}
