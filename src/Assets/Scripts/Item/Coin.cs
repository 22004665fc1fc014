/*
 * Handles a coin pickup: it removes the coin through GameManager, hides the parent object and
 * credits coin times the current rate to the run total, the coin display and the lifetime
 * achievement count.
 */
using UnityEngine;

public class Coin : ColliderEffect
{
	public int coin = 1;

	public override void DoEffect()
	{
        Debug.Log("------------Get Coin------------");

        GameManager.Instance.DestroyCoin(this.collider2D);

        transform.parent.gameObject.SetActive(false);
        SoundManager.Instance.PlayCoin();
        int rate = GameManager.Instance.GetGetCoinRate();
        // With coin 1 and a rate of 2, two coins are credited.
        IncreaseCoin(1 * rate * coin);
        UIManager.Instance.NoticeGetCoins(1 * rate * coin, this.gameObject.name);
	}

    public void IncreaseCoin(int coin)
    {
        GameManager.Instance.IncreaseGetCoin(coin);
        // The display shows the saved coins plus this run's coins.
        int res = GameManager.Instance.GetAmountCoins();
        res += GameManager.Instance.GetCoin();
        UIManager.Instance.SetCurrentCoin(res);
        AchievementManager.Instance.IncreaseCoinCount(coin);
    }
}
