/*
 * Touch receiver that reacts to every touch the TouchManager hands it, wherever it lands.
 */
using UnityEngine;

namespace PelbeLor {
    public class TouchAllObject : TouchObjectBase {
        
        public override bool NotifyTouch(TouchPhase phase, Vector3 pos, int type) {
            // Returning true means that, with force on, dispatch stops here and lower-priority
            // objects never see the touch.
            touch(phase, pos, type);
            
            return true;
        }
    }
}
