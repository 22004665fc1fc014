/*
 * Touch receiver that reacts only when the touch's world point lies inside its own 2D collider, so
 * hit-testing happens per object.
 */
using UnityEngine;

namespace PelbeLor {
    public class TouchColliderObject : TouchObjectBase {
        
        //----------------------------------------------------------
        public override bool NotifyTouch(TouchPhase phase, Vector3 pos, int type) {
            var ret = false;
            // Returning false on a miss lets TouchManager try the next object in priority order.
            if (collider2D.OverlapPoint(pos)) {
                ret = true;
                touch(phase, pos, type);
            }
            
            return ret;
        }
    }
}
