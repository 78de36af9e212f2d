// Plain stand-in for the Tapjoy SDK (TapjoyUnity): calls print; the currency balance comes only from a
// ledger that starts at 0 (setting STANDIN_TAPJOY_BALANCE or a test).
using System;
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		const string CURRENCY = "gold";

		/// <summary>The currency balance (setting STANDIN_TAPJOY_BALANCE).</summary>
		internal static int Balance;

		static Tapjoy() { int.TryParse(Environment.GetEnvironmentVariable("STANDIN_TAPJOY_BALANCE"), out Balance); }

		public static event Action<string, int> OnGetCurrencyBalanceResponse;
		public static event Action<string> OnGetCurrencyBalanceResponseFailure;
		public static event Action<string, int> OnSpendCurrencyResponse;
		public static event Action<string> OnSpendCurrencyResponseFailure;

		public static void ShowOffers() { World.Print("[tapjoy] ShowOffers()"); }

		public static void GetCurrencyBalance()
		{
			World.Print("[tapjoy] GetCurrencyBalance(): " + Balance);
			OnGetCurrencyBalanceResponse?.Invoke(CURRENCY, Balance);
		}

		public static void SpendCurrency(int amount)
		{
			World.Print("[tapjoy] SpendCurrency(" + amount + ") of " + Balance);
			if (amount < 0 || amount > Balance) {
				OnSpendCurrencyResponseFailure?.Invoke("Balance too low");
				return;
			}
			Balance -= amount;
			OnSpendCurrencyResponse?.Invoke(CURRENCY, Balance);
		}
	}
}
