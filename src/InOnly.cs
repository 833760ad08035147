using System;

namespace StarFinance
{
	/// <summary>
	/// Class to get only wanted characters.
	/// </summary>
	public class InOnly
	{
		/// <summary>
		/// Constructor with no params.
		/// </summary>
		public InOnly() { }

		/// <summary>
		/// Method to determine if it's a numeric or a separator key (. ,).
		/// </summary>
		/// <param name="c">Char to evaluate.</param>
		public static bool isNumericOrSeparator(char c) 
		{
			// Codes 48 to 57 are the digits 0 to 9, 44 is the comma, 46 is the period and 8 is
			// Backspace. Non-short-circuit & is used, but every operand is a simple comparison, so
			// the result is the same as with &&.
			if(((c < 48 || c > 57)) & 
				(c != 44) & (c != 46) & 
				(c != 8)) 
				return false;
			else 
				return true;
		}

        /// <summary>
        /// isNumeric method
        /// </summary>
        /// <param name="c">char</param>
        /// <returns>Returns if the char is a number</returns>
        public static bool isNumeric(char c)
        {
            int letra = c;
            // Only the ASCII digits 0 to 9 pass; Backspace and the separators are rejected here.
            if (letra < 48 || letra > 57)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Test of text
        /// </summary>
        /// <param name="c">char</param>
        /// <returns>Returns if it's a char</returns>
        public static bool isText(char c)
        {
            int letra = c;
            // Code 39 is the single quote; it is the only character rejected, and every other
            // character is accepted.
            if (letra == 39)
                return false;
            else
                return true;
        }
	}
}
