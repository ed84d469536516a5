using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Mpeg2WavTestApplication;

struct HWND__ { }
struct HINSTANCE__ { }

class Module
{	
	[DllImport("User32.dll", PreserveSig=true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int MessageBoxA(HWND__* p0, sbyte* p1, sbyte* p2, uint p3) ;

	public static unsafe int WinMain (HINSTANCE__ *hInstance, HINSTANCE__ *hPrevInstance, sbyte *lpCmdLine, int nCmdShow)
	{
		// The apartment must be single-threaded before the form and its dialogs are created,
		// because COM components and common file dialogs need a single-threaded apartment thread.
		if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
			Thread.CurrentThread.ApartmentState = ApartmentState.STA;
		Application.Run(new Form1());
		return 0;
	}

	[STAThread]
	static unsafe int Main()
	{
		return WinMain(null, null, null, 0);
	}

}
