using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FO4Ripper
{
	public class form_tests
	{
		//a file chosen in a path box, as Browse and a drop do
		static string[] load(form_face form, string box, string update, string list, string file)
		{
			BindingFlags all = BindingFlags.NonPublic | BindingFlags.Instance;
			((TextBox)typeof(form_face).GetField(box, all).GetValue(form)).Text = helpers.copy(file);
			typeof(form_face).GetMethod(update, all).Invoke(form, null);
			return ((ComboBox)typeof(form_face).GetField(list, all).GetValue(form)).Items.Cast<string>().ToArray();
		}

		[Fact]
		public void load_source_and_target()
		{
			using (form_face form = new form_face())
			{
				//a source save lists the NPCs with face parts, a target save every NPC
				Assert.Equal(new[] { "7 - Player", "2F1E - Piper" }, load(form, "inputBox", "updateInput", "inputID", "source.fos"));
				Assert.Equal(new[] { "7 - Player", "79249 - Cait", "1000801" }, load(form, "outputBox", "updateOutput", "outputID", "target.fos"));
				Assert.Equal(new[] { "1000801", "2F1E - Piper" }, load(form, "inputBox", "updateInput", "inputID", "Mod.esp"));

				//Reset Face skips a loaded plugin: nothing is written
				typeof(form_face).GetMethod("button2_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
				Assert.Single(Directory.GetFiles(Path.GetDirectoryName(form.Controls["inputBox"].Text)));
			}
		}
	}
}
