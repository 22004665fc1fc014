using UnityEngine;

namespace PelbeLor {
    /// <summary>
    /// Base for touch receivers: enabling the component registers it with TouchManager (creating
    /// the manager if needed) and disabling it unregisters it. Subclasses decide in NotifyTouch
    /// whether a touch hits them, then call touch to run the callback set by SetCallbackFunction.
    /// Priority and the force flag control dispatch order and whether a hit stops dispatch.
    /// </summary>
    public abstract class TouchObjectBase : MonoBehaviour, ITouchable {
        
        private int m_priority;
        
        /// <summary>
        /// Defaults to true, so an object that accepts a touch blocks lower-priority objects unless
        /// SetForce(false) is called.
        /// </summary>
        private bool m_isForce = true;
        
        private TouchCallbackFunction m_touchCallbackFunction;
        
        //-------------------------------------------------
        void OnEnable() {
            if (null == TouchManager.Instance) {
                TouchManager.Create();
            }
            
            TouchManager.Instance.AddTouchObject(this);
        }
        
        void OnDisable() {
            TouchManager.Instance.RemoveTouchObject(this);
        }

        void OnApplicationQuit() {
            Destroy(this);
        }
        
        public virtual int GetPriority() {
            return m_priority;
        }

        public void SetPriority(int priority) {
            // Does not re-sort the manager's list by itself; TouchManager.SetNeedSort must follow,
            // as TouchUtility does.
            m_priority = priority;
        }
        
        public bool IsForce() {
            return m_isForce;
        }
        
        public void SetForce(bool isForce) {
            m_isForce = isForce;
        }
        
        public abstract bool NotifyTouch(TouchPhase phase, Vector3 pos, int type);
        
        public void SetCallbackFunction(TouchCallbackFunction callback) {
            m_touchCallbackFunction = callback;
        }
        
        protected virtual void touch(TouchPhase phase, Vector3 pos, int type) {
            // Without a callback a hit is still reported to the manager but does nothing here.
            if (m_touchCallbackFunction != null) {
                m_touchCallbackFunction(phase, pos, type);
            }
        }
    }
}
