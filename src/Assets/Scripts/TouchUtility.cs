/*
 * Looks up a scene object by name and wires a touch callback and priority onto its touch
 * component.
 */
using UnityEngine;
using PelbeLor;
using PelbeLor.Library.Unity;

public class TouchUtility {

    //---------------------------------------------------------------------------
    public static void SetCallback(string name, TouchCallbackFunction callback, int priority = 0) {
        var obj = GameObject.Find(name);
        if (null == obj) {
            return;
        }
        
        ITouchable touch = null;
        // A TouchColliderObject is preferred when an object has both kinds; if it has neither, or
        // no object is found, nothing changes.
        if (null != obj.GetComponent<TouchColliderObject>()) {
            touch = obj.GetComponent<TouchColliderObject>();
        } else if (null != obj.GetComponent<TouchAllObject>()) {
            touch = obj.GetComponent<TouchAllObject>();
        }
        
        if (touch == null) {
            return;
        }
        
        touch.SetCallbackFunction(callback);
        touch.SetPriority(priority);
        // The priority may have changed, so the manager is told to re-sort before the next
        // dispatch.
        TouchManager.Instance.SetNeedSort();
    }
}
