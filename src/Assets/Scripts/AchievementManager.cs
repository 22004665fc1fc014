/*
 * Keeps lifetime counts of games played and coins collected in PlayerPrefs, and reports
 * achievements to GameServiceManager once goals are met. Initialize loads both counts, defaulting
 * to zero, and runs a full check. GameManager calls IncreaseGameCount and then CheckAchievement
 * after each game, and Coin calls IncreaseCoinCount on every pickup. The checks read GameManager's
 * best score and purchase string. Every goal already met is reported again, with progress 100, on
 * each check.
 */
using UnityEngine;
using PelbeLor;
using PelbeLor.Library.Unity;

public class AchievementManager : TMonoSingleton<AchievementManager>
{
    private int m_gameCount;
    private int m_coinCount;
    private string m_gameCountKey = "GameCountKey";
    private string m_coinCountKey = "CoinCountKey";

	public override void Initialize()
	{
        if (PlayerPrefs.HasKey(m_gameCountKey))
            m_gameCount = PlayerPrefs.GetInt(m_gameCountKey);
        else
            m_gameCount = 0;

        if (PlayerPrefs.HasKey(m_coinCountKey))
            m_coinCount = PlayerPrefs.GetInt(m_coinCountKey);
        else
            m_coinCount = 0;

        CheckAchievement();	
	}

    private void CheckAchievementPooCollect()
    {
        string buyList = GameManager.Instance.HavePoo();
        char[] cList = buyList.ToCharArray();
        // Reports only if each character equals its own index as a digit. "012345" passes, the
        // default "000000" fails at index 1, and an empty string passes because the loop never
        // runs.
        for(int i = 0; i < cList.Length; i++)
        {
            if(cList[i].ToString() != i.ToString())
                return;
        }
        GameServiceManager.Instance.IncrementAchievement("collecter", 100f);
    }

    private void CheckAchievementBestScore(int goal)
    {
        float score = GameManager.Instance.GetBestScore();
        if(score >= goal)
        {
            Debug.Log("score" + goal.ToString() + " achivement report");
            GameServiceManager.Instance.IncrementAchievement("score" + goal.ToString(), 100f);
        }
    }

    private void CheckAchievementCoins(int goal)
    {
        if(m_coinCount >= goal)
        {
            GameServiceManager.Instance.IncrementAchievement(goal.ToString() + "coins", 100f);
        }
    }

    private void CheckAchievementGames(int goal)
    {
        if(m_gameCount >= goal)
        {
            GameServiceManager.Instance.IncrementAchievement(goal.ToString() + "games", 100f);
        }
    }

    public void CheckAchievement()
    {
        for(int i = 0; i < 5; i++)
        {
            // m runs 1, 5, 10, 50, 100, so game goals are 10 to 1000, coin goals are 100 to 10000,
            // and score goals are 10, 20, 30, 40 and 50, giving ids such as "10games" or
            // "score20".
            int m = ((i%2 == 0) ? 1 : 5)*Pow(10, (i/2));
            CheckAchievementGames(m*10);
            CheckAchievementCoins(m*100);
            CheckAchievementBestScore((i+1)*10);
        }
        CheckAchievementPooCollect();
    }

    public void IncreaseGameCount()
    {
        m_gameCount++;
        PlayerPrefs.SetInt(m_gameCountKey, m_gameCount);
        PlayerPrefs.Save();
    }

    public void IncreaseCoinCount(int coin)
    {
        m_coinCount += coin;
        PlayerPrefs.SetInt(m_coinCountKey, m_coinCount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Integer power by repeated multiplication; a b of 0 or less gives 1.
    /// </summary>
    private int Pow(int a, int b)
    {
        int result = 1;
        for(int i = 0 ; i < b ; i++)
        {
            result *= a;
        }
        return result;
    }
}
