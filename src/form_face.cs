/*
 * Lets the user choose a source and a target save or plugin, by Browse or drag and drop, and lists
 * the NPC IDs in each. Transfer Face copies the chosen source NPC's face onto the chosen target
 * NPC and writes the result beside the target file. Reset Face instead clears the face of one NPC
 * in a save. The file objects are kept between clicks and rebuilt only when the path text changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace FO4Ripper
{
	public partial class form_face : Form
	{
		private fileio input;
		private fileio output;

		/// <summary>
		/// Known NPC IDs with labels; an ID found in a file is shown as its full entry, and trimID
		/// recovers the hex part.
		/// </summary>
		private string[] npcs = new string[]{ "7 - Player",
			"2F1E - Piper", "79249 - Cait",   "1647C6 - Curie", "27683 - Danse",
			"45AC9 - Deacon", "2740E - MacCready", "BBEE6 - X6-88", "A7D34 - Husband", "A7D35 - Wife",
			"23228C - Preset Male A", "23228D - Preset Male B","23228E - Preset Male C",
			"23134A - Preset Female A", "23134B - Preset Female B", "23134C - Preset Female C",
			"??? - Other"};
		//we can't have all NPCs because we don't know what database id == actual FormID

		public form_face()
		{
			InitializeComponent();
			openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal)+@"\My Games\Fallout4\Saves";
		}

		/// <summary>
		/// Spaces are removed before parsing, so "2F 1E" reads as 0x2F1E; unparsable text shows a
		/// message and returns 0.
		/// </summary>
		private uint convertHex(string x)
		{
			try
			{
				x = x.Replace(" ", "");
				return Convert.ToUInt32(x, 16);
			}
			catch
			{
				MessageBox.Show("Invalid ID:\n\n" + x);
				return 0;
			}
		}
		/// <summary>
		/// Keeps the text before the first '-': "2F1E - Piper" gives "2F1E", and a bare ID passes
		/// through.
		/// </summary>
		private string trimID(string x)
		{
			string[] m = x.Split('-');
			return m[0].Trim();
		}

		/// <summary>
		/// BitConverter gives little-endian bytes, so they are reversed for big-endian hex and
		/// leading zeros are dropped: 0x2F1E gives "00002F1E", then "2F1E", matching the npcs list.
		/// </summary>
		private static string hex(uint i)
		{
			//0-3 -> 3-0
			byte[] x = BitConverter.GetBytes(i);
			return BitConverter.ToString( new byte[] { x[3], x[2], x[1], x[0] })
				.Replace("-", "").TrimStart('0');
		}
		/// <summary>
		/// Lists every NPC_ record's ID, replaced by its labelled entry when it is a known NPC.
		/// </summary>
		private string[] get_npcs(plugin p)
		{
			List<string> names = new List<string>();
			string id;

			foreach (plugin.record r in p.records)
			{
				if (r.type == "NPC_")
				{
					id = hex(r.id);
					//isolate known NPCs
					foreach (string k in npcs)
					{
						string[] q = k.Split('-');
						if (id == q[0].Trim()) id = k;
					}

					names.Add(id);
				}
			}
			return names.ToArray();
		}
		/// <summary>
		/// Lists type 9 change forms. Unless all is set, only those with both face-part bits are
		/// listed, since read_save reads a face only then. The target list passes all, so any NPC
		/// can receive a face.
		/// </summary>
		private string[] get_npcs(save s, bool all=false)
		{
			List<string> names = new List<string>();
			string id;

			foreach (save.changeform c in s.changeforms)
			{
				if (c.type == 0x9)
				{
					if (all || (c.flags & 0x00004800) == 0x00004800)
					{
						id = hex(s.real_id(c.id));
						//isolate known NPCs
						foreach (string k in npcs)
						{
							string[] q = k.Split('-');
							if (id == q[0].Trim()) id = k;
						}

						names.Add(id);
					}
				}
			}
			return names.ToArray();
		}

		/// <summary>
		/// The chosen target ID also becomes output.name, so the written file is named after it;
		/// both IDs go through trimID and convertHex.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			// Any name not ending in .fos is opened as a plugin here.
			if (input == null || input.path != inputBox.Text)
			{
				if (inputBox.Text.EndsWith(".fos"))
				{
					input = new save(inputBox.Text);
				}
				else
				{
					input = new plugin(inputBox.Text);
				}
			}

			if (output == null || output.path != outputBox.Text)
			{
				if (outputBox.Text.EndsWith(".fos"))
				{
					output = new save(outputBox.Text);
				}
				else
				{
					output = new plugin(outputBox.Text);
				}
			}

			// Nothing happens if either file is not ready.
			if (input.ready && output.ready)
			{
				output.name = trimID(outputID.Text);

				face fin = new face(convertHex(trimID(inputID.Text)), input);
				face fout = new face(convertHex(output.name), output);

				if (fout.copy(fin) && output.write())
				{
					MessageBox.Show("DONE");
					// Showing the written path keeps output.path equal to the box, so the next
					// click reuses this object instead of reopening a file.
					outputBox.Text = output.path;
				}
				else
				{
					MessageBox.Show("FAILED");
				}
			}
		}

		private void button1_Click_1(object sender, EventArgs e)
		{
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				outputBox.Text = openFileDialog1.FileName;
				updateOutput();
			}
		}

		private void textBox1_DragDrop(object sender, DragEventArgs e)
		{
			inputBox.Text = ((string[])e.Data.GetData(DataFormats.FileDrop))[0];
			updateInput();
		}

		/// <summary>
		/// Only .fos, .esp and .esm names load a file; for any other name the list stays empty and
		/// output keeps its previous object.
		/// </summary>
		private void updateOutput()
		{
			outputID.Items.Clear();
			if (outputBox.Text.EndsWith(".fos"))
			{
				output = new save(outputBox.Text);
				outputID.Items.AddRange(get_npcs((save)output, true));
			}
			else if (outputBox.Text.EndsWith(".esp") || outputBox.Text.EndsWith(".esm"))
			{
				output = new plugin(outputBox.Text);
				outputID.Items.AddRange(get_npcs((plugin)output));
			}
			// The first listed NPC is preselected.
			if (outputID.Items.Count > 0)
				outputID.Text = (string)outputID.Items[0];
			
		}
		private void updateInput()
		{
			inputID.Items.Clear();
			if (inputBox.Text.EndsWith(".fos"))
			{
				input = new save(inputBox.Text);
				inputID.Items.AddRange(get_npcs((save)input));
			}
			else if (inputBox.Text.EndsWith(".esp") || inputBox.Text.EndsWith(".esm"))
			{
				input = new plugin(inputBox.Text);
				inputID.Items.AddRange(get_npcs((plugin)input));
			}
			if (inputID.Items.Count > 0)
				inputID.Text = (string)inputID.Items[0];
		}

		private void textBox2_DragDrop(object sender, DragEventArgs e)
		{
			outputBox.Text = ((string[])e.Data.GetData(DataFormats.FileDrop))[0];
			updateOutput();
		}

		private void textBox1_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Link;
		}

		private void textBox2_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Link;
		}

		private void button2_Click(object sender, EventArgs e)
		{
			// Reset only works on saves: a new file is opened as a save here; a loaded plugin is skipped.
			if (input == null || input.path != inputBox.Text)
			{
				input = new save(inputBox.Text);
			}
			if (input is save && input.ready)
			{
				// As in a transfer, the ID becomes the name inserted into the written file's path.
				input.name = trimID(inputID.Text);

				face fin = new face(convertHex(input.name), input);

				if (fin.reset_face() && input.write())
				{
					MessageBox.Show("DONE");
					inputBox.Text = input.path;
				}
				else
				{
					MessageBox.Show("FAILED");
				}
			}
		}

		private void button5_Click(object sender, EventArgs e)
		{
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				inputBox.Text = openFileDialog1.FileName;
				updateInput();
			}
		}
	}
}
