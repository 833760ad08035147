using System;

namespace StarFinance
{
	/// <summary>
	/// Values shared by every form.
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// The program's messages, read from the embedded resource UtilI18N.MSGS_FILE.
		/// </summary>
		public static UtilI18N rsMsgs = new UtilI18N(UtilI18N.MSGS_FILE);
	}
}
