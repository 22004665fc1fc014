/*
 * Turns single-finger touches and left-mouse input into world-space touch events and hands them to
 * registered ITouchable objects in descending priority. Objects add and remove themselves; either
 * change marks the list for re-sorting, and the sort runs lazily on the next touch. Nothing is
 * dispatched until isTouchEnabled is set, while SetDelay holds input back, or when the UI camera's
 * raycast hits something at the screen point.
 */
using UnityEngine;
using System.Collections.Generic;
using PelbeLor.Library.Unity;

namespace PelbeLor {
    public class TouchManager : TMonoSingleton<TouchManager> {
        
        private List<ITouchable> m_touchObjectList = new List<ITouchable>();
        
        private bool m_isNeedSort;
        
        private bool m_isTouchEnabled;

        /// <summary>
        /// Seconds left before input is read again; SetDelay sets it and Update counts it down.
        /// </summary>
        private float m_delay;
        
        //-------------------------------------------------
        public bool isTouchEnabled {
            get { return m_isTouchEnabled; }
            set { m_isTouchEnabled = value; }
        }

        //-------------------------------------------------
        private void OnDestroy() {
            clearTouchList();
        }
        
        public void SetDelay() {
            m_delay = 0.5f;
        }
        
        //-------------------------------------------------
        void Update() {
            if (!m_isTouchEnabled) {
                return;
            }

            if (0.0f < m_delay) {
                // The countdown uses scaled deltaTime, so while timeScale is 0 it does not run
                // down.
                m_delay -= Time.deltaTime;
                return;
            }
            
            var isTouch = false;
            Vector3 pos;
            pos = new Vector3();
            // Event codes: 0 for press, 1 for move or held button, 2 for release; -1 means no
            // input this frame.
            var type = -1;
            
            if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began) {
                isTouch = true;
                pos = Input.mousePosition;
                type = 0;
            } else if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved) {
                isTouch = true;
                pos = Input.mousePosition;
                type = 1;
            } else if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended) {
                isTouch = true;
                pos = Input.mousePosition;
                type = 2;
            }
            
            // Mouse checks run after the touch checks, so a mouse state in the same frame
            // overrides the touch values.
            if (Input.GetMouseButtonDown(0)) {
                isTouch = true;
                pos = Input.mousePosition;
                type = 0;
            } else if (Input.GetMouseButton(0)) {
                isTouch = true;
                pos = Input.mousePosition;
                type = 1;
            } else if (Input.GetMouseButtonUp(0)) {
                isTouch = true;
                pos = Input.mousePosition;
                type = 2;
            }
            
            if (isTouch) {
                if (m_isNeedSort) {
                    sortTouchList();
                }
                
                RaycastHit h;
                // A hit on the UI camera swallows the touch, so world objects behind UI never
                // receive it.
                if (!UICamera.Raycast(pos, out h)) {
                    // 2D 상에서는 여기
                    pos.z = Camera.main.nearClipPlane;
                    var worldPos = Camera.main.ScreenToWorldPoint(pos);
                    // z is zeroed so that 2D collider overlap tests work on the world point.
                    worldPos.z = 0.0f;
                    foreach (var touchObject in m_touchObjectList) {
                        // Iteration stops at the first object that accepts the touch and has force
                        // set; non-forcing objects let it pass on to lower priorities.
                        if (touchObject.NotifyTouch(TouchPhase.Began, worldPos, type) && touchObject.IsForce()) {
                            break;
                        }
                    }
                }
            }
        }
        
        private void OnExitDialogClose(CEvent e) {
            // The listener removes itself so that one dialog result is handled only once.
            e.dispatcher.removeEventListener("complete", OnExitDialogClose);
            switch ((MNDialogResult)e.data) {
                case MNDialogResult.YES:
                    Application.Quit();
                    break;
                    
                case MNDialogResult.NO:
                    break;
            }
        }

        //-------------------------------------------------
        public void AddTouchObject(ITouchable touchObject) {
            // Duplicates are detected by reference, so a second registration of the same object is
            // ignored.
            if (m_touchObjectList.Find(x => ReferenceEquals(x, touchObject)) == null) {
                m_touchObjectList.Add(touchObject);
                m_isNeedSort = true;
            }
        }

        //-------------------------------------------------
        public void RemoveTouchObject(ITouchable touchObject) {
            if (m_touchObjectList.Find(x => ReferenceEquals(x, touchObject)) != null) {
                m_touchObjectList.Remove(touchObject);
                m_isNeedSort = true;
            }
        }

        //-------------------------------------------------
        void sortTouchList() {
            m_touchObjectList.Sort(delegate(ITouchable x, ITouchable y) {
                // Descending order: an object with priority 10 is offered the touch before one
                // with 0.
                return y.GetPriority() - x.GetPriority();
            });
            
            m_isNeedSort = false;
        }
        
        public void SetNeedSort() {
            m_isNeedSort = true;
        }

        //-------------------------------------------------
        void clearTouchList() {
            m_touchObjectList.Clear();
        }
    }
}
