/*
 * Entry point: Main passes empty handles and no command line to WinMain, which switches the
 * current thread to a single-threaded apartment if needed and runs Form1's message loop until the
 * window closes.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Mpeg2WavTestApplication;

class Module
{	
	[DllImport("User32.dll", PreserveSig=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int MessageBoxA(IntPtr hWnd, string lpText, string lpCaption, uint uType) ;

	public static int WinMain (IntPtr hInstance, IntPtr hPrevInstance, string lpCmdLine, int nCmdShow)
	{
		if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
			Thread.CurrentThread.ApartmentState = ApartmentState.STA;
		Application.Run(new Form1());
		return 0;
	}

	[STAThread]
	static int Main()
	{
		return WinMain(IntPtr.Zero, IntPtr.Zero, null, 0);
	}

}
