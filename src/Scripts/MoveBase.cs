using UnityEngine;

public class MoveBase : MonoBehaviour
{
		public float CameraWidth { get { return m_cameraWidth; } set { m_cameraWidth=value; } }
		public float CameraHeight { get { return m_cameraHeight; } set { m_cameraHeight=value; } }
		public float DestroyPosition { get { return m_destroyPosition; } set { m_destroyPosition=value; } }

		private float m_cameraWidth=0;
		private float m_cameraHeight=0;
		private float m_destroyPosition=0;
	
		/// <summary>
		/// Sets DestroyPosition to the bar's top edge minus this object's PolygonCollider2D height;
		/// for example, a bar top at -3 and a collider height of 1 give -4.
		/// </summary>
		public virtual void Initialize() {
				CameraRange();
				float controlBarHeight=GetControlBarHeightPosition ();
				float controlNpcBoxHeight=gameObject.GetComponent<PolygonCollider2D>().bounds.size.y;
				DestroyPosition=controlBarHeight-controlNpcBoxHeight;
		}


		public void CameraRange() {		
				Vector3 camera=GetCameraRange();
				CameraWidth=camera.x;
				CameraHeight=camera.y;
		}
		/// <summary>
		/// Converts the top-right screen pixel to world space, so the x and y values are that
		/// corner's world coordinates rather than widths measured from zero.
		/// </summary>
		public Vector3 GetCameraRange() {
					return Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth,Camera.main.pixelHeight));
		}

		/// <summary>
		/// Uses "StartBar" when no "ControlBar" object exists.
		/// </summary>
		public float GetControlBarHeightPosition() {
				GameObject obj=GameObject.Find ("ControlBar");
				if(obj==null) {
						obj=GameObject.Find ("StartBar");
				}
				float y=obj.GetComponent<Transform>().position.y;
				float bounds_y=obj.GetComponent<BoxCollider2D>().bounds.extents.y;
				// Adds the collider's half-height to the centre y to get the bar's top edge.
				return y+bounds_y;
		}

		public virtual void InitGameEnvironment() {

		}
		
		public virtual void InitPosition() {

		}
}
