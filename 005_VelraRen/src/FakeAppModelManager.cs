/*
 * Static lookups that ignore their inputs: the name lookups return an empty string, and the
 * converter is a FakeCostConverter built from the date and 0. IsSwissFrank and IsDollar compare
 * CurrencyCode with 756 and 840, the ISO 4217 numeric codes.
 */
using System;


namespace FenviTo
{
	class FakeAppModelManager
	{
		public const int SwissFrankId = 756;
		public const int DollarId = 840;

		static public ICostConverterSharp GetCurrencyConverter(DateTime onDate)
		{
			return new FakeCostConverter(onDate, 0);
		}

		static public string GetNameCountry(DateTime onDate, int countryCode)
		{
			return string.Empty;
		}

		static public string GetNameShortRwAdmin(DateTime onDate, int rwAdminCode)
		{
			return string.Empty;
		}

		static public string GetNameStation(DateTime onDate, int esr)
		{
			return string.Empty;
		}

		public static bool IsSwissFrank(CostValueSharp value)
		{
			return value.CurrencyCode == SwissFrankId;
		}

		public static bool IsDollar(CostValueSharp value)
		{
			return value.CurrencyCode == DollarId;
		}
	}
}
