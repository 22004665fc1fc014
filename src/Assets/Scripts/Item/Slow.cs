/*
 * Handles a slow pickup: it hides the parent object, plays the item sound and passes the effect to
 * GameManager.
 */
using UnityEngine;
using PelbeLor;

public class Slow : ColliderEffect 
{
	public override void DoEffect()
	{
        Debug.Log("------------Get Slow------------");
        transform.parent.gameObject.SetActive(false);
        SoundManager.Instance.PlayItem();
        GameManager.Instance.GetSlow();
    }
}
