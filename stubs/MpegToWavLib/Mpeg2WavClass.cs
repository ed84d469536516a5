// Stand-in for the MPEG to WAV COM conversion component, whose interop this assembly replaces.
// The conversion is handed to ffmpeg; the completion message is posted through Mono's
// Windows Forms message queue, since there is no user32.dll here.
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Interop.MpegToWavLib
{
	public class Mpeg2WavClass
	{
		private const int WM_CONVERSION_DONE = 0x8001;
		private bool completed;

		public void Convert(string mpegFileName, string wavFileName, IntPtr hWnd)
		{
			completed = false;
			ProcessStartInfo info = new ProcessStartInfo("ffmpeg",
				"-nostdin -v error -y -i \"file:" + mpegFileName + "\" -vn -c:a pcm_s16le -f wav \"file:" + wavFileName + "\"");
			info.UseShellExecute = false;
			info.RedirectStandardError = true;
			using (Process ffmpeg = Process.Start(info))
			{
				string error = ffmpeg.StandardError.ReadToEnd();
				ffmpeg.WaitForExit();
				if (ffmpeg.ExitCode != 0)
					throw new COMException(error.Trim());
			}
			completed = true;

			Assembly forms = typeof(Form).Assembly;
			Type msg = forms.GetType("System.Windows.Forms.Msg");
			forms.GetType("System.Windows.Forms.XplatUI")
				.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null,
					new Type[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
				.Invoke(null, new object[] { hWnd, Enum.ToObject(msg, WM_CONVERSION_DONE), IntPtr.Zero, IntPtr.Zero });
		}

		public void handleEvent(ref byte check)
		{
			if (completed)
				check = 122;
		}
	}
}
