using System;

namespace PokerNight
{
	/// <summary>
	/// Static table class to store possible blind, ante, bring-in, buy-in and bet values.
	/// </summary>
	public static class BetTable
	{
		/// <summary>
		/// Multiplier for large stakes currencies to give a more appropriate spread of values.
		/// </summary>
		public static long SPREAD_MULTIPLIER = 5;

		/// <summary>
		/// The position in this array is the currency index passed to CashToString.
		/// </summary>
		public static char[] CURRENCY = new char[]{ '$', '€', '£', '¥' };
		
		/// <summary>
		/// The stake arrays run in parallel, each with 11 entries indexed by stake level. The 11
		/// must match the inner stat arrays built in ProfileManager.CreateProfile.
		/// </summary>
		public static long[] SMALL_BLIND = new long[]{ 5, 10, 50, 100, 200, 500, 1000, 
			2500, 5000, 25000, 50000 };
		public static long[] BIG_BLIND = new long[]{ 10, 25, 100, 200, 500, 1000, 2000, 
			5000, 10000, 50000, 100000 };
		public static long[] BRING_IN = new long[]{ 5, 10, 50, 100, 200, 300, 600, 
			2000, 3000, 20000, 30000 };
		public static long[] ANTE = new long[]{ 5, 5, 10, 25, 50, 100, 400, 1000, 
			2000, 10000, 20000 };
		public static long[] BET_AMOUNT = new long[]{ 10, 25, 100, 200, 500, 1000, 2000, 
			5000, 10000, 50000, 100000 };
		public static long[] BET_UNIT = new long[]{ 5, 5, 10, 25, 50, 100, 100, 500, 500, 
			2500, 10000 };
		public static long[] BUY_IN = new long[]{ 500, 1000, 5000, 10000, 20000, 50000, 
			100000, 250000, 500000, 2500000, 5000000 };

		/// <summary>
		/// Converts large numbers into string representations depending on the stake level - adding currency symbols and spacing to support
		/// the large stakes.
		/// </summary>
		public static string CashToString(long cash, int currency, int stake)
		{
			// Currency index 3 prints the raw amount with no decimals and no division by 100, so
			// 12345 becomes "¥12,345".
			if(currency == 3)
				return string.Format(CURRENCY[currency] + "{0:###,###,##0}", cash);
			// Other currencies hold amounts in hundredths. Stakes 0 to 4 show two decimals (12345
			// becomes "$123.45"). Higher stakes drop the fraction by integer division, so 12399
			// becomes "$123".
			if(stake <= 4)
				return string.Format(CURRENCY[currency] + "{0:###,###,##0.00}", Convert.ToDouble(cash) / 100.0);
			else
				return string.Format(CURRENCY[currency] + "{0:###,###,##0}", cash / 100);
		}
	}
}
