// Stand-in for a platform billing store: prints each purchase request and answers unpaid; no money
// is taken. Only a test's own call may set payForTests to make it answer paid.
using System;

namespace Billing
{
	public static class BillingStore
	{
		public static bool payForTests = false;

		public static void Purchase(string productId, Action<bool> onResult)
		{
			Console.WriteLine("Billing: Purchase " + productId + (payForTests ? " (paid)" : " (unpaid)"));
			if (onResult != null) onResult(payForTests);
		}
	}
}
