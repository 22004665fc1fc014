/*
 * Wraps the Ultimate Mobile billing singleton for the game. Purchases and restores go to
 * UM_InAppPurchaseManager with OnPurchaseResult as their result handler. That handler first tells
 * DRABEROAdManager when the no-ads product succeeds, then passes the result to the callback
 * registered for that product id. InitBasicProduct must run before the no-ads checks mean
 * anything: until then the no-ads id is empty, so IsNoAdsPurchased stays false.
 */
using UnityEngine;
using System.Collections.Generic;
using PelbeLor.Library.Unity;

namespace PelbeLor {
	/* 인앱 결제: 결과는 상품별로 등록된 콜백으로 전달
	 */
	public class PurchaseManager : TMonoSingleton<PurchaseManager> {
		private string m_noAdsProductId = string.Empty;
		private string m_donationProductId = string.Empty;
		private Dictionary<string, PurchaseCallback> m_purchaseCallback = new Dictionary<string, PurchaseCallback>();

		public void InitBasicProduct(string noAdsProductId, string donationProductId) {
			m_noAdsProductId = noAdsProductId;
			m_donationProductId = donationProductId;
		}

		public bool IsProductPurchased(string productId) {
			return SA_Singleton<UM_InAppPurchaseManager>.instance.IsProductPurchased(productId);
		}

		public bool IsNoAdsPurchased() {
			return m_noAdsProductId != string.Empty && IsProductPurchased(m_noAdsProductId);
		}

		public void Purchase(string productId) {
			SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase(productId, OnPurchaseResult);
		}

		public void PurchaseNoAds() {
			Purchase(m_noAdsProductId);
		}

		public void Restore() {
			SA_Singleton<UM_InAppPurchaseManager>.instance.RestorePurchases(OnPurchaseResult);
		}

		public void SetPurchaseCallback(string productId, PurchaseCallback callback) {
			// Keeps one callback per product id; registering again for the same id replaces the
			// earlier callback, and a result for an id with no callback is dropped after the
			// no-ads check.
			m_purchaseCallback[productId] = callback;
		}

		private void OnPurchaseResult(string productId, bool isSuccess) {
			if (isSuccess && productId == m_noAdsProductId) {
				DRABEROAdManager.Instance.OnNoAdsPurchase();
			}

			PurchaseCallback callback;
			if (m_purchaseCallback.TryGetValue(productId, out callback)) {
				callback(productId, isSuccess);
			}
		}
	}
}
