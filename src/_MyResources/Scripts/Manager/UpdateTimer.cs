/*
 * Adds up frame deltas and returns true each time the total reaches kHitTime, then restarts from
 * zero. The parameterless constructor leaves the timer stopped.
 */
using UnityEngine;

public class UpdateTimer {

	private float m_kHitTime;
	private float m_updateTime;
	private bool m_isRun;

	public UpdateTimer() {
		m_kHitTime = 0;
		m_isRun = false;
	}

	public UpdateTimer(float hitTime) {
		m_kHitTime = hitTime;
		m_isRun = true;
	}

	public float kHitTime
	{
		get { return m_kHitTime; }
		set { m_kHitTime = value; }
	}

	public bool Update(float dt) {
		if(m_isRun == false) {
			return false;
		}

		m_updateTime += dt;

		// Leftover time is dropped. With a hit time of 1.0 and a total of 1.3, the count restarts
		// at 0, not 0.3.
		if(m_updateTime >= m_kHitTime) {
			m_updateTime = 0;
			return true;
		}

		return false;
	}

	public void Start() {
		m_isRun = true;
		m_updateTime = 0;
	}

	/// <summary>
	/// Unlike Start, Resume keeps the time already accumulated.
	/// </summary>
	public void Resume() {
		m_isRun = true;
	}

	public void Stop() {
		m_isRun = false;
	}
}
