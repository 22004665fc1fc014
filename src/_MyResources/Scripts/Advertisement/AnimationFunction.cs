/*
 * Destroys or just deactivates this component's GameObject, through parameterless methods called
 * by name.
 */
using UnityEngine;

public class AnimationFunction : MonoBehaviour {

	void Die(){
		Destroy(gameObject);
	}

	void Deactive(){
		gameObject.SetActive(false);
	}

}
