// Stand-in for Ultimate Mobile's in-app billing (UM_InAppPurchaseManager): answers unpaid.
// A purchase fails, nothing is owned and a restore finds nothing; only a test's own call marks a product owned.
using System;
using System.Collections.Generic;

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager> {
	static readonly HashSet<string> s_owned = new HashSet<string>();

	public bool IsProductPurchased(string id) { return s_owned.Contains(id); }

	public void Purchase(string id, Action<string, bool> onResult) {
		print("Purchase " + id + ": not paid");
		// Fails at once here; the real plug-in asks the store.
		onResult(id, false);
	}

	public void RestorePurchases(Action<string, bool> onResult) {
		print("RestorePurchases: " + s_owned.Count + " owned");
		foreach (var id in s_owned) onResult(id, true);
	}

	// For tests only.
	public static void MarkOwnedForTest(string id) { s_owned.Add(id); }
	public static void ClearForTest() { s_owned.Clear(); }
}
