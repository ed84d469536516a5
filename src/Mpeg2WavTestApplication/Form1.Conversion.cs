using System;
using System.Windows.Forms;
using Interop.MpegToWavLib;

namespace Mpeg2WavTestApplication
{
	public partial class Form1
	{
		private void buttonSelectMpg_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog  openFileDialog1 = new OpenFileDialog();
			openFileDialog1.InitialDirectory = "C:\\" ;
			openFileDialog1.Filter = "Mpeg files (*.mpg;*.mpeg)|*.mpg;*.mpeg";
			openFileDialog1.RestoreDirectory= true ;
			// As with the Wav file, a cancelled dialog leaves FileName empty and nothing changes.
			openFileDialog1.ShowDialog();
			string fName = openFileDialog1.FileName;
			openFileDialog1.Dispose();

			if (!string.IsNullOrEmpty(fName))
			{
				mpegTextBox.Text = fName;
				buttonConvert.Enabled = true;
			}
		}

		private void buttonConvert_Click(object sender, System.EventArgs e)
		{
			// Convert comes back when the component posts 0x8001 to this window (see WndProc).
			buttonConvert.Enabled = false;
			mpeg2Wav = new Mpeg2WavClass();
			mpeg2Wav.Convert(mpegTextBox.Text, wavTextBox.Text, this.Handle);
		}
	}
}
