/*
 * Window for choosing an output wav path and running a conversion through the MpegToWavLib
 * Mpeg2WavClass object. Convert starts disabled on load. Progress arrives as window message
 * 0x8001, on which the form passes the check byte to mpeg2Wav.handleEvent. A returned value of 122
 * re-enables Convert and resets check to 97.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Interop.MpegToWavLib;

namespace Mpeg2WavTestApplication
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox mpegGrpBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button buttonSaveWav;
		private System.Windows.Forms.TextBox wavTextBox;
		private System.Windows.Forms.GroupBox convGrpBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button buttonSelectMpg;
		private System.Windows.Forms.TextBox mpegTextBox;
		private System.Windows.Forms.Button buttonConvert;

		private Interop.MpegToWavLib.Mpeg2WavClass mpeg2Wav;
		/// <summary>
		/// Shared with handleEvent by reference; holds 97 between completions.
		/// </summary>
		private byte check;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mpegGrpBox = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.buttonSaveWav = new System.Windows.Forms.Button();
			this.wavTextBox = new System.Windows.Forms.TextBox();
			this.convGrpBox = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.buttonSelectMpg = new System.Windows.Forms.Button();
			this.mpegTextBox = new System.Windows.Forms.TextBox();
			this.buttonConvert = new System.Windows.Forms.Button();
			this.mpegGrpBox.SuspendLayout();
			this.convGrpBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// mpegGrpBox
			// 
			this.mpegGrpBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.label5,
																					 this.buttonSaveWav,
																					 this.wavTextBox});
			this.mpegGrpBox.Location = new System.Drawing.Point(8, 8);
			this.mpegGrpBox.Name = "mpegGrpBox";
			this.mpegGrpBox.Size = new System.Drawing.Size(280, 88);
			this.mpegGrpBox.TabIndex = 38;
			this.mpegGrpBox.TabStop = false;
			this.mpegGrpBox.Text = "Setting the Wav File Name";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 36);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 16);
			this.label5.TabIndex = 14;
			this.label5.Text = "Wav file:";
			// 
			// buttonSaveWav
			// 
			this.buttonSaveWav.Location = new System.Drawing.Point(216, 48);
			this.buttonSaveWav.Name = "buttonSaveWav";
			this.buttonSaveWav.Size = new System.Drawing.Size(56, 32);
			this.buttonSaveWav.TabIndex = 13;
			this.buttonSaveWav.Text = "Change";
			this.buttonSaveWav.Click += new System.EventHandler(this.buttonSaveWav_Click);
			// 
			// wavTextBox
			// 
			this.wavTextBox.Enabled = false;
			this.wavTextBox.Location = new System.Drawing.Point(8, 56);
			this.wavTextBox.Name = "wavTextBox";
			this.wavTextBox.Size = new System.Drawing.Size(200, 20);
			this.wavTextBox.TabIndex = 11;
			this.wavTextBox.Text = "C:\\test.wav";
			// 
			// convGrpBox
			// 
			this.convGrpBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.label4,
																					 this.buttonSelectMpg,
																					 this.mpegTextBox,
																					 this.buttonConvert});
			this.convGrpBox.Location = new System.Drawing.Point(8, 104);
			this.convGrpBox.Name = "convGrpBox";
			this.convGrpBox.Size = new System.Drawing.Size(280, 136);
			this.convGrpBox.TabIndex = 39;
			this.convGrpBox.TabStop = false;
			this.convGrpBox.Text = "Mpeg To Wav Conversion";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.TabIndex = 7;
			this.label4.Text = "Mpg file:";
			// 
			// buttonSelectMpg
			// 
			this.buttonSelectMpg.Location = new System.Drawing.Point(216, 32);
			this.buttonSelectMpg.Name = "buttonSelectMpg";
			this.buttonSelectMpg.Size = new System.Drawing.Size(56, 32);
			this.buttonSelectMpg.TabIndex = 2;
			this.buttonSelectMpg.Text = "Select Movie";
			this.buttonSelectMpg.Click += new System.EventHandler(this.buttonSelectMpg_Click);
			// 
			// mpegTextBox
			// 
			this.mpegTextBox.Enabled = false;
			this.mpegTextBox.Location = new System.Drawing.Point(8, 40);
			this.mpegTextBox.Name = "mpegTextBox";
			this.mpegTextBox.Size = new System.Drawing.Size(200, 20);
			this.mpegTextBox.TabIndex = 1;
			this.mpegTextBox.Text = "";
			// 
			// buttonConvert
			// 
			this.buttonConvert.Location = new System.Drawing.Point(80, 96);
			this.buttonConvert.Name = "buttonConvert";
			this.buttonConvert.Size = new System.Drawing.Size(88, 24);
			this.buttonConvert.TabIndex = 0;
			this.buttonConvert.Text = "Convert";
			this.buttonConvert.Click += new System.EventHandler(this.buttonConvert_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 246);
			this.Controls.Add(this.mpegGrpBox);
			this.Controls.Add(this.convGrpBox);
			this.Name = "Form1";
			this.Text = "Mpeg2Wav Convertor";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.mpegGrpBox.ResumeLayout(false);
			this.convGrpBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Form1_Load(object sender, System.EventArgs e)
		{
			// Convert stays disabled until a movie is selected.
			buttonConvert.Enabled = false;
			// 97 is the idle value that WndProc also restores after seeing 122.
			check =97;
		}

		private void buttonSaveWav_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog  saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.InitialDirectory = "C:\\" ;
			saveFileDialog1.Filter = "Wav files (*.wav)|*.wav";
			saveFileDialog1.RestoreDirectory= true ;
			// On cancel FileName stays empty, so the test below keeps the earlier path.
			saveFileDialog1.ShowDialog();
			string fName = saveFileDialog1.FileName;
			saveFileDialog1.Dispose();
	
			if (!string.IsNullOrEmpty(fName))
				wavTextBox.Text = fName;
		}
		

		protected override void WndProc(ref Message m)
		{
			// 0x8001 is WM_APP + 1, a message defined by the application rather than by Windows.
			if(m.Msg == 0x8001) 
			{
				mpeg2Wav.handleEvent(ref check);
				if(check == 122)
				{
					buttonConvert.Enabled = true;
					check = 97;
				}
			}	
			// All messages, including 0x8001, still reach the base handler.
			base.WndProc (ref m);
		}
	}
}
