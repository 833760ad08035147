using System;
using System.Resources;
using System.Globalization;
using System.Collections;
using System.Reflection;


namespace StarFinance {
	/// <summary>
	/// Summary description for UtilI18N.
	/// </summary>
	public class UtilI18N {
		public const string MSGS_FILE = "StarFinance.Msgs"; 
		private ResourceManager resR = null; 

		/// <summary>
		/// 
		/// </summary>
		/// <param name="rsFile"></param>
		public UtilI18N( string rsFile ) {

			resR = new ResourceManager( rsFile, Assembly.GetExecutingAssembly() );
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public string getString( string key ) {
			return(  resR.GetString( key ) ); 
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static DateTime getDate( string str ) {
			
			DateTimeFormatInfo fi	= CultureInfo.CurrentCulture.DateTimeFormat ;
			
			string strPattern		= fi.ShortDatePattern; 
			
			// The text must match the current culture's short date pattern exactly, with only
			// surrounding spaces allowed, or ParseExact throws FormatException.
			DateTime dtAux 			= DateTime.ParseExact( str, strPattern, 
				DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowTrailingWhite );
			return(  dtAux ); 
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static DateTime getInvariantDate( string str ) {
			
			// Expects "year-month-day", optionally followed by "T" and a time, as written by
			// getDateYMD. Example: "2024-03-05T00:00:00.000" gives 5 March 2024; fewer than three
			// parts throws IndexOutOfRangeException.
			string [] strArray = str.Trim().Split( '-' ); 
			string strTimeDay  =strArray[2];

			if( strTimeDay.IndexOf("T") != -1 ) 
				strTimeDay = strTimeDay.Substring(0, strTimeDay.IndexOf("T") ) ; 

			DateTime dtAux = new DateTime( Convert.ToInt16( strArray[0] ),
				Convert.ToInt16( strArray[1] ), Convert.ToInt16( strTimeDay ) ); 

			return(  dtAux ); 
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public static string getDateYMD( DateTime dt ) {

			string strDate; 

			strDate	= dt.Year + "-";

			// The check runs while the "-" is still attached, so a length of 2 means a one-digit
			// month. Example: month 3 gives "3-", which becomes "03-".
			string str	= dt.Month + "-"; 
			if( str.Length == 2 )
				str		= "0" + str; 
			strDate		+= str; 

			str	= dt.Day.ToString(); 
			if( str.Length == 1 )
				str		= "0" + str; 
			// The time is always midnight, so a BETWEEN range ending on this value leaves out
			// later times on the last day.
			strDate	+= str+"T00:00:00.000"; 
		
			return( strDate ); 
		}

		#region FORMAT METHODS - Convert local numbers to US & vice-versa
		/// <summary>
		///		Returns value format acording current culture rules
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string formatValueToCurLocation( decimal value ) {
			
			NumberFormatInfo auxVALNumFormat = CultureInfo.CurrentCulture.NumberFormat; 
			// "N" uses the culture's group and decimal separators with its default decimal digits.
			return(  value.ToString( "N", auxVALNumFormat ) ) ;

		}

		/// <summary>
		///		Format all values in ArrayList acording Local Currency
		/// </summary>
		/// <param name="arFormat"></param>
		/// <returns></returns>
		public static ArrayList formatNumbersArray( ArrayList arFormat, string strKey ) {

			ArrayList arAux = new ArrayList() ; 

			for (int i = 0; i < arFormat.Count; i++) {
				Hashtable auxHash	= (Hashtable)arFormat[i]; 

				// Each row must hold a decimal under strKey or the cast throws.
				decimal tmp		= (decimal)auxHash[strKey]; 

				NumberFormatInfo VALnumberFormatInfo = CultureInfo.CurrentCulture.NumberFormat; 
				// The hashtables are changed in place, so the input list also ends up holding
				// strings after this call.
				auxHash.Remove( strKey ); 
				auxHash.Add( strKey ,tmp.ToString( "N", VALnumberFormatInfo ) ); 
				arAux.Add( auxHash ); 
			}
			return( arAux ); 
		}

		/// <summary>
		///		Returns value format acording US Rules
		/// </summary>
		/// <param name="decValue"></param>
		/// <returns>Not null</returns>
		public static string formatValueToUSLocation( decimal decValue ) {
			
			// cria formatador 
			NumberFormatInfo VALnumberFormatInfo = new CultureInfo("en-US", false).NumberFormat;
			
			// No group separator
			VALnumberFormatInfo.NumberGroupSeparator = ""; 

			// format value
			string strVALUE = decValue.ToString("N", VALnumberFormatInfo); 
			
			return(  strVALUE ); 
		}
		#endregion
	}
}
