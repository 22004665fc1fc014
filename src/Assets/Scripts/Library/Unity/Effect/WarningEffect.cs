/*
 * Pulses a sprite between white and red on a 0.7-second cycle by setting green and blue to |2t −
 * 1| each frame.
 */
using UnityEngine;

public class WarningEffect : MonoBehaviour
{
    private SpriteRenderer m_spriteRenderer;
    private float m_reverseTime;
    private float m_updateTime;

    void Awake()
    {
        m_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        m_reverseTime = 0.7f;
        m_updateTime = 0f;
    }

    void Update()
    {
        m_updateTime += Time.deltaTime;
        if (m_updateTime >= m_reverseTime)
        {
            m_updateTime = 0f;
        }
        SetColor();
    }

    void SetColor()
    {
        float r = 1;
        // At t = 0 the sprite is white, at 0.5 it is pure red, and just before the 0.7 wrap green
        // and blue are back up to 0.4.
        float g = Mathf.Abs(2 * m_updateTime - 1);
        float b = Mathf.Abs(2 * m_updateTime - 1);
        float a = 1f;
        m_spriteRenderer.color = new Color(r, g, b, a);
    }
}
