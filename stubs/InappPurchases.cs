// Stand-in for the billing service, which is not rebuilt: every purchase answers unpaid, unless a
// test's own call has set answersPaid.
using System;

public class InappPurchases : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Set only by tests.
	/// </summary>
	public static bool answersPaid;

	/// <summary>
	/// Asks the store for the product and answers whether it was paid.
	/// </summary>
	public bool BuyProduct (string product)
	{
		Console.WriteLine ("billing: " + product + (answersPaid ? " paid" : " unpaid"));
		return answersPaid;
	}
}
