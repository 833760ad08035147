namespace StarFinance {
	/// <summary>
	///		Display format of a date picker
	/// </summary>
	public enum DateTimePickerFormat : int {
		/// <summary>
		/// Values are fixed at 0 and 1; keep them if they are stored or compared as numbers.
		/// </summary>
		Long	= 0,
		Short	= 1,
	}
}
