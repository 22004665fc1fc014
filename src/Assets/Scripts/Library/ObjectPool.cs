/*
 * Keeps a growing pool: the constructor fills it with count objects from the create delegate;
 * PopObject hands out the first object reporting isReusable, creating and appending one when none
 * does, and runs the initialize delegate on it either way.
 */
using System.Collections.Generic;

namespace PelbeLor.Library {
	public interface IObjectPool {
		bool isReusable();
	}

	/* 재사용 가능한 오브젝트를 꺼내고, 없으면 하나 더 만든다
	 */
	public class ObjectPool<T> where T : IObjectPool {
		public delegate T CreateFunc();
		public delegate void InitializeFunc(T obj);

		public List<T> m_objectPoolList;

		private CreateFunc m_create;
		private InitializeFunc m_initialize;

		public ObjectPool(int count, CreateFunc create, InitializeFunc initialize) {
			m_create = create;
			m_initialize = initialize;
			m_objectPoolList = new List<T>();
			for (int i = 0; i < count; ++i) {
				m_objectPoolList.Add(m_create());
			}
		}

		public T PopObject() {
			T obj = m_objectPoolList.Find(x => x.isReusable());
			if (obj == null) {
				obj = m_create();
				m_objectPoolList.Add(obj);
			}
			m_initialize(obj);
			return obj;
		}
	}
}
