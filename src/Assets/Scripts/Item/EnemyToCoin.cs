using UnityEngine;
using PelbeLor;

/// <summary>
/// Pickup that hands the enemy-to-coin effect to GameWorld through GameManager.
/// </summary>
public class EnemyToCoin : ColliderEffect 
{
	public override void DoEffect()
	{
		Debug.Log ("------------Get Enemy To Coin------------");
        transform.parent.gameObject.SetActive(false); //collider가 떼어지지 않고 움직일 수 있으니 false시킨다.
        SoundManager.Instance.PlayItem();
        GameManager.Instance.GetEnemyToCoin();
    }
}
