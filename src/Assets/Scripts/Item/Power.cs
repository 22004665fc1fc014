/*
 * Handles a power pickup: it hides the parent object, plays the item sound and passes the effect
 * to GameManager.
 */
using UnityEngine;
using PelbeLor;

public class Power : ColliderEffect 
{
	public override void DoEffect()
	{
        Debug.Log("------------Get Power------------");
        transform.parent.gameObject.SetActive(false);
        SoundManager.Instance.PlayItem();
        GameManager.Instance.GetPower();
    }
}
