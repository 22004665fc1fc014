/*
 * Declares the shared callback signatures for touches, purchases and plain or boolean notices, the
 * contract a touch target fulfils (priority, force flag, touch notice, callback), and the share
 * targets.
 */
using UnityEngine;

namespace PelbeLor {
	public delegate void VoidCallback();
	public delegate void BoolCallback(bool value);
	public delegate void TouchCallbackFunction(TouchPhase phase, Vector3 pos, int type);
	public delegate void PurchaseCallback(string productId, bool isSuccess);

	public interface ITouchable {
		int GetPriority();
		void SetPriority(int priority);
		bool IsForce();
		bool NotifyTouch(TouchPhase phase, Vector3 pos, int type);
		void SetCallbackFunction(TouchCallbackFunction callback);
	}

	public enum ShareType {
		kTwitter,
		kFacebook
	}
}
