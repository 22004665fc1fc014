/*
 * Handles a shield pickup: it hides the parent object, plays the item sound and passes the effect
 * to GameManager.
 */
using UnityEngine;
using PelbeLor;

public class Shild : ColliderEffect 
{
	public override void DoEffect()
	{
        Debug.Log("------------Get Shield------------");
        transform.parent.gameObject.SetActive(false);
        SoundManager.Instance.PlayItem();
        GameManager.Instance.GetShield();
    }
}
