/*
 * Base for collision effects; DoEffect does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class ColliderEffect : MonoBehaviour
{
	public virtual void DoEffect()
	{
	}
}
