/*
 * Destroys its own object once the animator reaches the DoNothing state or about 1.2 seconds pass,
 * and tells a pool it is reusable while inactive.
 */
using UnityEngine;
using PelbeLor.Library;

public class DestoryObjectEffect : MonoBehaviour, IObjectPool
{
    private int m_doNothing;
    private Animator m_anim;
    private float m_timer;

    void Awake()
    {
        m_doNothing = Animator.StringToHash("Base Layer.DoNothing");
        m_anim = GetComponent<Animator>();
        m_timer = 1.2f;
    }
	
    void Update()
    {
        if (m_anim.GetCurrentAnimatorStateInfo(0).nameHash == m_doNothing)
            Destroy(this.gameObject);

        // The timer is checked before it is decremented, so destruction comes one frame after it
        // drops below zero.
        if(m_timer < 0.0f)
            Destroy(this.gameObject);

        m_timer -= Time.deltaTime;
    }

    public bool isReusable()
    {
        return !this.gameObject.activeSelf;
    }
}
