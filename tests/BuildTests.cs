// Rules of the classes added to build the game, with no scene.
using PelbeLor;
using UnityEngine;
using Xunit;

public class BuildTests {
	[Fact]
	public void APurchaseFailsAgainstUnpaidBillingAndOnlyATestMarksAProductOwned() {
		// Start gives a fresh play; the unpaid billing answers every Purchase at once with false,
		// so the callback has already run when Purchase returns.
		var play = Play.Start();
		string product = null;
		bool? success = null;
		PurchaseManager.Instance.SetPurchaseCallback("coininfinity", (id, ok) => { product = id; success = ok; });
		PurchaseManager.Instance.Purchase("coininfinity");
		Assert.Equal("coininfinity", product);
		Assert.False(success);
		Assert.False(PurchaseManager.Instance.IsProductPurchased("coininfinity"));

		// Marking coininfinity owned makes IsProductPurchased true for it, but coininfinity is not
		// the no-ads id, so IsNoAdsPurchased stays false.
		UM_InAppPurchaseManager.MarkOwnedForTest("coininfinity");
		Assert.True(PurchaseManager.Instance.IsProductPurchased("coininfinity"));
		Assert.False(PurchaseManager.Instance.IsNoAdsPurchased());
	}

	[Fact]
	public void UpdateTimerFiresOncePerPeriodAndNeverWhileStopped() {
		// Period 1: 0.6 + 0.6 = 1.2 passes 1 and fires once. Once stopped, even 5 s fires nothing.
		// After Start, 0.5 + 0.5 fires again. A timer made with no period never fires.
		var timer = new UpdateTimer(1f);
		Assert.False(timer.Update(0.6f));
		Assert.True(timer.Update(0.6f));
		Assert.False(timer.Update(0.6f));
		timer.Stop();
		Assert.False(timer.Update(5f));
		timer.Start();
		Assert.False(timer.Update(0.5f));
		Assert.True(timer.Update(0.5f));
		Assert.False(new UpdateTimer().Update(10f));
	}
}
