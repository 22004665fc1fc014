using UnityEngine;

namespace PelbeLor.Library.Unity {
	/* 매니저 싱글톤: Create가 T 이름의 GameObject를 만들고 Initialize를 한 번 호출
	 */
	public class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T> {
		private static T m_instance;

		public static T Instance {
			get { return m_instance; }
		}

		public static T Create() {
			if (m_instance != null) {
				return m_instance;
			}

			GameObject obj = new GameObject(typeof(T).Name);
			DontDestroyOnLoad(obj);
			m_instance = obj.AddComponent<T>();
			m_instance.Initialize();
			return m_instance;
		}

		public virtual void Initialize() {
		}
	}
}
