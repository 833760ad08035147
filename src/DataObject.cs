using System;

namespace StarFinance
{
	/// <summary>
	/// One operation of an account, as it is handed to UtilMain.addData and updateData.
	/// </summary>
	public class DataObject
	{
		/// <summary>
		/// TypeOperation of an income and of an expense.
		/// </summary>
		public const char INCOME	= 'I';
		public const char EXPENSE	= 'E';

		public Guid AccountID;
		public string Category;
		/// <summary>
		/// The date as UtilI18N.getDateYMD writes it.
		/// </summary>
		public string Date;
		public string Description;
		public char TypeOperation;
		public decimal Value;

		/// <summary>
		/// The amount signed by TypeOperation: negative for an expense, positive otherwise, so a
		/// value that is already signed comes back unchanged.
		/// </summary>
		public decimal getValue()
		{
			if (TypeOperation == EXPENSE)
				return -Math.Abs(Value);
			return Math.Abs(Value);
		}
	}
}
