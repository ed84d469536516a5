/*
 * Drives the real form through its buttons: a timer answers each file dialog by filling or closing
 * it, and conversion is checked by pumping messages until Convert re-enables, then parsing the WAV
 * written. A separate test starts the built program under mono and uses xwininfo to check that its
 * window stays up. Each Form1Tests instance gets its own temp directory and shown form, both
 * removed in Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Mpeg2WavTestApplication;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartedProgramKeepsItsWindowUp()
	{
		using (Process app = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mpeg2WavTestApplication.exe") + "\"") { UseShellExecute = false, RedirectStandardError = true }))
		{
			// Five seconds without exiting counts as staying up; the window tree is read before
			// Kill so the title is still listed.
			bool exited = app.WaitForExit(5000);
			string windows = exited ? "" : Form1Tests.Run("xwininfo", "-root -tree");
			if (!exited)
				app.Kill();
			// On an early exit the failure message is the program's stderr.
			Assert.False(exited, exited ? app.StandardError.ReadToEnd() : "");
			Assert.Contains("\"Mpeg2Wav Convertor\"", windows);
		}
	}
}

public class Form1Tests : IDisposable
{
	/// <summary>
	/// A random name keeps runs apart; Dispose deletes it recursively.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	readonly Form1 form = new Form1();

	public Form1Tests()
	{
		Directory.CreateDirectory(dir);
		// Showing the form gives it the handle that Convert passes for the completion message.
		form.Show();
	}

	public void Dispose()
	{
		form.Dispose();
		Directory.Delete(dir, true);
	}

	[Fact]
	public void DialogsSetTheNamesAndCancelledOnesChangeNothing()
	{
		TextBox wav = Field<TextBox>("wavTextBox"), mpeg = Field<TextBox>("mpegTextBox");
		Button convert = Field<Button>("buttonConvert");
		Assert.Equal("C:\\test.wav", wav.Text);
		Assert.Equal("", mpeg.Text);
		Assert.False(convert.Enabled);

		// A null name cancels the dialog, which must leave the text empty and Convert disabled.
		Answer("buttonSelectMpg", null);
		Assert.Equal("", mpeg.Text);
		Assert.False(convert.Enabled);
		string movie = Path.Combine(dir, "movie.mpg");
		File.WriteAllText(movie, "");
		Answer("buttonSelectMpg", movie);
		Assert.Equal(movie, mpeg.Text);
		Assert.True(convert.Enabled);

		string sound = Path.Combine(dir, "sound.wav");
		Answer("buttonSaveWav", sound);
		Assert.Equal(sound, wav.Text);
		Answer("buttonSaveWav", null);
		Assert.Equal(sound, wav.Text);
	}

	[Fact]
	public void ConvertWritesPcmWavAndComesBackOnlyOnTheCompletionMessage()
	{
		string movie = Path.Combine(dir, "movie.mpg"), sound = Path.Combine(dir, "sound.wav");
		// Makes a 2-second MPEG stream with a 32000 Hz mp2 tone and a 32x32 video track that the
		// conversion must drop.
		Run("ffmpeg", "-v error -f lavfi -i sine=sample_rate=32000:duration=2 -f lavfi -i color=size=32x32:duration=2"
			+ " -c:a mp2 -c:v mpeg1video -f mpeg \"" + movie + "\"");
		Answer("buttonSelectMpg", movie);
		Answer("buttonSaveWav", sound);
		Button convert = Field<Button>("buttonConvert");

		// A second run checks that Convert works again after the first completion re-enabled it.
		for (int run = 0; run < 2; run++)
		{
			File.Delete(sound);
			convert.PerformClick();
			Assert.False(convert.Enabled);
			Stopwatch waited = Stopwatch.StartNew();
			// DoEvents lets the posted completion message reach the form; the wait is capped at 30
			// seconds.
			while (!convert.Enabled && waited.Elapsed < TimeSpan.FromSeconds(30))
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			Assert.True(convert.Enabled);

			byte[] data = File.ReadAllBytes(sound);
			Assert.Equal("RIFFWAVE", Encoding.ASCII.GetString(data, 0, 4) + Encoding.ASCII.GetString(data, 8, 4));
			int format = 0, rate = 0, byteRate = 0, size = -1;
			// Each RIFF chunk has a 4-byte id and a 4-byte size, and odd sizes carry one pad byte,
			// so a 17-byte chunk advances 8+17+1 = 26; the loop stops at "data" with size holding
			// its length.
			for (int at = 12; at + 8 <= data.Length; at += 8 + size + (size & 1))
			{
				string id = Encoding.ASCII.GetString(data, at, 4);
				size = BitConverter.ToInt32(data, at + 4);
				if (id == "fmt ")
				{
					format = BitConverter.ToInt16(data, at + 8);
					rate = BitConverter.ToInt32(data, at + 12);
					byteRate = BitConverter.ToInt32(data, at + 16);
				}
				if (id == "data")
					break;
			}
			// Format 1 is PCM; at 32000 Hz mono 16-bit, 128000 data bytes over 64000 bytes per
			// second gives 2.0 seconds.
			Assert.Equal(1, format);
			Assert.Equal(32000, rate);
			Assert.InRange(size / (double)byteRate, 1.9, 2.1);
		}
	}

	internal static string Run(string program, string arguments)
	{
		ProcessStartInfo info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
		using (Process process = Process.Start(info))
		{
			// Stdout is read before WaitForExit so a full pipe cannot stall the child.
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			Assert.Equal(0, process.ExitCode);
			return output;
		}
	}

	T Field<T>(string name)
	{
		return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
	}

	// Presses the button, then answers the file dialog it shows with fileName, or cancels it when fileName is null.
	void Answer(string button, string fileName)
	{
		// The timer starts before the click because ShowDialog blocks; Tick then runs inside the
		// dialog's modal loop.
		using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
		{
			timer.Tick += delegate
			{
				foreach (Form dialog in Application.OpenForms)
				{
					if (dialog.GetType().Name != "DialogForm")
						continue;
					timer.Stop();
					if (fileName == null)
						dialog.Close();
					else
					{
						NameBox(dialog).Text = fileName;
						dialog.AcceptButton.PerformClick();
					}
					return;
				}
			};
			timer.Start();
			Field<Button>(button).PerformClick();
		}
	}

	/// <summary>
	/// Depth-first search for the first DropDown-style combo box, used as the name entry; null when
	/// none exists.
	/// </summary>
	static ComboBox NameBox(Control parent)
	{
		foreach (Control child in parent.Controls)
		{
			ComboBox box = child as ComboBox;
			if (box != null && box.DropDownStyle == ComboBoxStyle.DropDown)
				return box;
			box = NameBox(child);
			if (box != null)
				return box;
		}
		return null;
	}
}
