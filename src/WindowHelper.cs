using System;
using System.Reflection; 
using System.Runtime.InteropServices;
using System.Windows.Forms; 


namespace StarFinance {

	/// <summary>
	/// Summary description for WindowHelper.
	/// </summary>
	public class WindowHelper {
		
		// mutex error codes						 
		private const int ERROR_ALREADY_EXISTS	= 183; 

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		[ System.Runtime.InteropServices.DllImport("coredll", EntryPoint="GetCapture")]
		public static extern IntPtr GetCapture();
		/// <summary>
		/// 
		/// </summary>
		/// <param name="hWnd"></param>
		/// <returns></returns>
		[ System.Runtime.InteropServices.DllImport("coredll.dll", EntryPoint="SetForegroundWindow")]
		public static extern bool SetForegroundWindow( IntPtr hWnd ); 
		/// <summary>
		/// 
		/// </summary>
		/// <param name="lpMutexAttributes"></param>
		/// <param name="InitialOwner"></param>
		/// <param name="MutexName"></param>
		/// <returns></returns>
		[ System.Runtime.InteropServices.DllImport("coredll.dll", EntryPoint="CreateMutexW", SetLastError=true)]
		private static extern int CreateMutex( IntPtr lpMutexAttributes, bool InitialOwner, string MutexName ); 
	

		/// <summary>
		/// 
		/// </summary>
		public WindowHelper() {
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="frm"></param>
		/// <returns></returns>
		public static bool setForegroundForm( Form frm ) {
			// Capturing the mouse makes GetCapture return this form's native handle, which is then
			// passed to SetForegroundWindow.
			frm.Capture = true; 
			IntPtr ipAux	= GetCapture(); 
			frm.Capture = false; 
			return( SetForegroundWindow( ipAux ) ); 
		}

		/// <summary>
		///		Get App Path where the exe file is
		/// </summary>
		/// <returns></returns>
		public static string getAppPath() {
			string strAppPath = ""; 
			// Location is the executable's file path; only its directory is kept, with a trailing
			// backslash added so a file name can follow.
			strAppPath = System.IO.Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ); 
			strAppPath += @"\"; 
			return( strAppPath ); 
		}

		/// <summary>
		///		Check if there another instance running
		/// </summary>
		/// <returns></returns>
		public static bool IsInstanceRunning() {
			string strAppName = Assembly.GetExecutingAssembly().GetName().Name; 
			// The mutex is named after the assembly and its handle is never closed, so it lasts as
			// long as the process. A zero handle counts as not running. The call's own last error
			// is the one the runtime saved for it, which no later call can change.
			if (CreateMutex(IntPtr.Zero, true, strAppName) != 0)
				if (Marshal.GetLastWin32Error() == ERROR_ALREADY_EXISTS) 
					return true;
				else
					return false;
			else
				return false; 
		}

	}
}
