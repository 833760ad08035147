namespace StarFinance
{
	/// <summary>
	/// Límites del modo demo.
	/// </summary>
	public class DemoControl
	{
		public DemoControl()
		{
		
		}
		public static bool addOp(int i)
		{
			bool ret = true;
			// Blocks adding once 15 operations exist, so 0 to 14 allow one more.
			if (i>= 15)
				ret = false;

			return ret;
		}
		/// <summary>
		/// Comprueba el máximo de cuentas creadas en modo demo
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		public static bool addAccount(int i)
		{
			bool ret = true;
			// Blocks adding once 2 accounts exist.
			if (i>= 2)
				ret = false;

			return ret;
		}
	}
}
