/*
 * Runs the Windows Forms app with visual styles, showing form_face until it closes.
 */
using System;
using System.Windows.Forms;

namespace FO4Ripper
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new form_face());
		}
	}
}
