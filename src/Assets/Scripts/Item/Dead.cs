/*
 * Handles a hazard hit: it hides the parent object, plays the collision sound and starts
 * GameManager's death sequence.
 */
using UnityEngine;
using PelbeLor;

public class Dead : ColliderEffect
{
	public override void DoEffect()
	{
        Debug.Log("------------Dead------------");
        transform.parent.gameObject.SetActive(false);
        SoundManager.Instance.PlayCollision();
        GameManager.Instance.DoDeadMotion();
    }
}
