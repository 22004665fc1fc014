/*
 * Holds the central game state. It loads and saves coins, best score, the selected and purchased
 * characters, the video-ad cooldown and pending item bonuses in PlayerPrefs, and drives a run from
 * StartGame through DoDeadMotion to FinshGame. Coins earned in a run collect in m_getCoin and
 * reach the saved total m_coin only through SaveCurrentCoin, usually via SetCoins, which then
 * zeroes the run count. Update adds elapsed seconds to the score while a run is live and shows the
 * near-record notices. Most world-facing methods forward to the GameWorld and FingerPrint
 * components found by name in Initialize.
 */
using UnityEngine;
using PelbeLor;
using PelbeLor.Library.Unity;
using System;

public class GameManager : TMonoSingleton<GameManager>
{
    public class UISTATE
    {
        public const int UI_END = -1;
    }

    private GameWorld m_gameWorld;
    private FingerPrint m_fingerPrint;
    /// <summary>
    /// The saved coin total, persisted under coinKey.
    /// </summary>
    private int m_coin;
    /// <summary>
    /// Coins collected in the current run that are not yet added to m_coin.
    /// </summary>
    private int m_getCoin;
    /// <summary>
    /// Multiplier applied to each coin pickup. StartGame resets it to 1, and SetGetCoinRateIncrease
    /// multiplies it.
    /// </summary>
    private int m_getCoinIncreaseRate;

    /// <summary>
    /// Seconds survived in the current run; also the value compared with, and stored as, the best
    /// score.
    /// </summary>
    private float m_currentScore;
    private float m_bestScore;

    private int m_playerId;

    private string m_coinKey = "coinKey";
    private string m_bestScoreKey = "bestScoreKey";
    private string m_playerIdKey = "playerIdKey";
    private string m_buyPooIdKey = "buyPooIdKey";
    private string m_videoAdTimeKey = "isVideoAdKey";
    private string m_itemStateKey = "itemStateKey";

    /// <summary>
    /// Purchase string that AchievementManager checks character by character for the collector
    /// achievement.
    /// </summary>
    private string m_buyPooId;
    /// <summary>
    /// The next time a video ad is allowed, stored as six numbers separated by dashes.
    /// </summary>
    private string m_videoAdTime; 
    /// <summary>
    /// Pending item bonuses as decimal digits: a hundreds, tens or units digit of 1 adds 500, 300
    /// or 100 coins at startup.
    /// </summary>
    private int m_itemState ;

    private SpriteRenderer m_bgLeft;
    private SpriteRenderer m_bgRight;
    private Color m_blue;

    public override void Initialize()
    {
        if (PlayerPrefs.HasKey(m_coinKey))
            m_coin = PlayerPrefs.GetInt(m_coinKey);
        else
            m_coin = 0;

        if (PlayerPrefs.HasKey(m_bestScoreKey))
            m_bestScore = PlayerPrefs.GetFloat(m_bestScoreKey);
        else
            m_bestScore = 0.0f;

        if (PlayerPrefs.HasKey(m_buyPooIdKey))
            m_buyPooId = PlayerPrefs.GetString(m_buyPooIdKey);
        else
            m_buyPooId = "000000";

        if (PlayerPrefs.HasKey(m_playerIdKey))
            m_playerId = PlayerPrefs.GetInt(m_playerIdKey);
        else
            m_playerId = 0;

        // The default parses to a time far in the past, so IsVideoAdTimeReady returns true until
        // SetVideoAdTime is called.
        if (PlayerPrefs.HasKey(m_videoAdTimeKey))
            m_videoAdTime = PlayerPrefs.GetString(m_videoAdTimeKey);
        else
            m_videoAdTime = "1-1-1-1-1-1";

        if (PlayerPrefs.HasKey(m_itemStateKey))
            m_itemState = PlayerPrefs.GetInt(m_itemStateKey);
        else
            m_itemState = 0;

        // Writes the loaded or default values back, so every key exists after the first launch.
        SaveAll();

        UIManager.Instance.SetTitleDraw(m_playerId);

        // GameObject.Find returns null when the object is missing, so the scene needs GameWorld,
        // FingerPrint and a Background with BackgroundLeft and BackgroundRight children.
        m_gameWorld = GameObject.Find("GameWorld").GetComponent<GameWorld>();
        m_gameWorld.Initialize();

        m_fingerPrint = GameObject.Find("FingerPrint").GetComponent<FingerPrint>();
        m_fingerPrint.Initialize();

        Transform _background = GameObject.Find("Background").transform;
        m_bgLeft = _background.FindChild("BackgroundLeft").GetComponent<SpriteRenderer>();
        m_bgRight = _background.FindChild("BackgroundRight").GetComponent<SpriteRenderer>();
        m_blue = new Color(0.1647f, 0.7608f, 0.851f, 0.3f);

        // For example, 110 adds 500 and 300 to m_getCoin. A value of 200 or more adds nothing for
        // the hundreds digit, since 200/100 is 2.
        if(m_itemState > 0)
        {
            if(m_itemState/100 == 1)
                IncreaseGetCoin(500);
            if(m_itemState%100/10 == 1)
                IncreaseGetCoin(300);
            if(m_itemState%10/1 == 1)
                IncreaseGetCoin(100);
        }

        // 최고 기록 최초기록이 아닌 경우 점수와 함께 그림을 화면에 뿌려줌.
        SetBest(m_bestScore);
        // Banks any item bonuses added above into m_coin, then zeroes the run count before the
        // title is shown.
        SetCoins();

        UIManager.Instance.Title(m_bestScore);
        TouchManager.Instance.isTouchEnabled = true;
    }

    public void StartGame()
    {
        // UI 타이틀 그림을 안보이게 한다.
        UIManager.Instance.Game();

        // 아이템 상태 초기화
        SaveItemState(0);

        // 먹은 동전 초기화
        m_getCoin = 0;
        // The rate goes back to 1, so multipliers from the previous run do not carry over.
        SetGetCoinRate();

        // 현재 점수 초기화
        m_currentScore = 0.0f;
        UIManager.Instance.SetCurrentScore(m_currentScore);
        UIManager.Instance.SetCurrentCoin(m_coin);

        // Saves the character chosen through SetPlayerId, which only changes memory.
        PlayerPrefs.SetInt(m_playerIdKey, m_playerId);
        PlayerPrefs.Save();
        
        TouchManager.Instance.isTouchEnabled = true;
        m_gameWorld.GameStart();
        UIManager.Instance.NoticeBestClose();
        UIManager.Instance.NoticeNewRecordClose();
        SoundManager.Instance.EffectSoundEnable();

        // Switches back to the main music only when the game-over track is the one playing.
        if ("GameOver" == SoundManager.Instance.IsPlayingBGMName())
            SoundManager.Instance.PlayBGM("GameMain", true);
    }

    public void DoDeadMotion()
    {
        SoundManager.Instance.PlayBGM("GameOver", false);
        // Touch is disabled and the UI state is set to DEAD before the world plays the death
        // motion.
        TouchManager.Instance.isTouchEnabled = false;
        UIManager.Instance.m_uiState = UIManager.UI_STATE.DEAD;
        m_gameWorld.DoDeadMotion();
    }

    public void FinshGame()
    {
        bool isCheck = false;
        SoundManager.Instance.EffectSoundDisable();

        if (m_bestScore < m_currentScore)
        {
            // isCheck marks a new record only when a nonzero best existed, so beating a first-ever
            // best of 0 shows no new-record notice.
            if (m_bestScore == 0)
                isCheck = false;
            else
                isCheck = true;

            m_bestScore = m_currentScore;
            PlayerPrefs.SetFloat(m_bestScoreKey, m_bestScore);
            PlayerPrefs.Save();
        }
        // Submitted after every game, not only on a record, in thousandths of a second: 12.3456 s
        // becomes 12345.
        GameServiceManager.Instance.SubmitScore("bestRecord", (int)(m_currentScore * 1000.0f));

        // Banks this run's coins and shows them on the result screen before m_getCoin is zeroed.
        SetCoins();
        SetScore();
        UIManager.Instance.Result(isCheck);
        m_gameWorld.GameFinished();
        m_fingerPrint.InitPosition();

        // The count rises before the check, so the tenth game meets the 10-game goal right away;
        // the check also sees the updated best.
        AchievementManager.Instance.IncreaseGameCount();
        AchievementManager.Instance.CheckAchievement();
        SaveAll();
    }

    public void PauseGame()
    {
        SystemManager.Instance.Pause();

        UIManager.Instance.Pause();
        SaveAll();
    }

    public void Stop()
    {
    // Resumes the system paused by PauseGame, banks the run's coins and returns to the title with
    // no result screen or score submission.
    SystemManager.Instance.Resume();
        SetCoins();
        m_gameWorld.GameFinished();
        m_fingerPrint.InitPosition();

        UIManager.Instance.Title(m_bestScore);
    }

    /// <summary>
    /// Writes every persisted field in one batch; it runs at startup, at the end of each game and
    /// on pause.
    /// </summary>
    public void SaveAll()
    {
        PlayerPrefs.SetInt(m_coinKey, m_coin);
        PlayerPrefs.SetInt(m_playerIdKey, m_playerId);
        PlayerPrefs.SetString(m_buyPooIdKey, m_buyPooId);
        PlayerPrefs.SetFloat(m_bestScoreKey, m_bestScore);
        PlayerPrefs.SetString(m_videoAdTimeKey, m_videoAdTime);
        PlayerPrefs.SetInt(m_itemStateKey, m_itemState);
        PlayerPrefs.Save();
    }

    public void IncreaseGetCoin(int coin)
    {
        m_getCoin += coin;
    }

    public int GetCoin()
    {
        return m_getCoin;
    }

    public void SetGetCoin()
    {
        m_getCoin = 0;
    }

    public int GetGetCoinRate()
    {
        return m_getCoinIncreaseRate;
    }

    public void SetGetCoinRate()
    {
        m_getCoinIncreaseRate = 1;
    }

    public void SetGetCoinRateIncrease(int rate)
    {
        // Multiplies rather than adds: two calls with 2 give a rate of 4 until SetGetCoinRate
        // resets it.
        m_getCoinIncreaseRate *= rate;
    }

    // 먹은 동전을 기존에 저장된 금액에 추가
    public void SaveCurrentCoin()
    {
        // m_getCoin is not cleared here; SetCoins zeroes it after calling this.
        m_coin += m_getCoin;
        PlayerPrefs.SetInt(m_coinKey, m_coin);
        PlayerPrefs.Save();
    }

    public void DecreaseCoin(int coin)
    {
        // The spend comes off the run count and is then banked: with m_coin at 1000 and m_getCoin
        // at 0, spending 300 leaves m_coin at 700.
        m_getCoin -= coin;
        SaveCurrentCoin();
        UIManager.Instance.SetCurrentCoin(m_coin);
    }

    public void IncreaseScore()
    {
        // Called once per live frame from Update, so the score is seconds survived.
        m_currentScore += Time.deltaTime;
        UIManager.Instance.SetCurrentScore(m_currentScore);
    }

    public int GetAmountCoins()
    {
        return m_coin;
    }

    public void SetCoins()
    {
        SaveCurrentCoin();
        UIManager.Instance.SetCurrentCoin(m_coin);
        UIManager.Instance.SetResultGetCoins(m_getCoin);
        m_getCoin = 0;
    }

    public void SetBest(float best = 0)
    {
        UIManager.Instance.SetBest(best);
    }

    public void SetScore()
    {
        UIManager.Instance.SetResultScore(m_currentScore);
        UIManager.Instance.SetBestScore(m_bestScore);
    }

    public float GetPlayerPosition()
    {
        return m_gameWorld.GetPlayerPosition();
    }

    public int GetPlayerId()
    {
        return m_playerId;
    }

    public void SetPlayerId(int id)
    {
        // Changes memory only; StartGame or SaveAll saves it, while SelectPoo saves at once.
        m_playerId = id;
    }

    public void SetItemTimer(float time)
    {
        UIManager.Instance.SetItemTimer(time);
    }

    public void GetPower()
    {
        // This pickup effect and the world queries below forward straight to GameWorld.
        m_gameWorld.GetPower();
    }

    public void GetEnemyToCoin()
    {
        m_gameWorld.GetEnemyToCoin();
    }

    public void GetShield()
    {
        m_gameWorld.GetShield();
    }

    public void GetSlow()
    {
        m_gameWorld.GetSlow();
    }

    public float GetSlowTime()
    {
        return m_gameWorld.GetSlowTime();
    }

    public Transform GetPlayerTransform()
    {
        return m_gameWorld.GetPlayerTransform();
    }

    public void SetPlayerPosition(Vector3 pos)
    {
        m_gameWorld.SetPlayerPosition(pos);
    }

    public float PlayerDestroyPosition()
    {
        return m_gameWorld.PlayerDestroyPosition();
    }

    public void ItemShieldDecrease()
    {
        m_gameWorld.ItemShieldDecrease();
    }

    public float GetCurrentScore()
    {
        return m_currentScore;
    }

    public int GetTouchSensitivity()
    {
        return OptionManager.Instance.Sensitivity;
    }

    public string HavePoo()
    {
        return m_buyPooId;
    }

    public void BuyPoo(string PooId)
    {
        // Replaces the whole purchase string and saves it immediately.
        m_buyPooId = PooId;
        PlayerPrefs.SetString(m_buyPooIdKey, m_buyPooId);
        PlayerPrefs.Save();
    }

    public void SelectPoo(int pooId)
    {
        m_playerId = pooId;
        PlayerPrefs.SetInt(m_playerIdKey, m_playerId);
        PlayerPrefs.Save();
    }

    public void DestroyEnemy(Collider2D collider)
    {
        m_gameWorld.DestroyEnemy(collider);
    }

    public void DestroyShield()
    {
        m_gameWorld.DestroyShield();
    }

    public void DestroyCoin(Collider2D collider)
    {
        m_gameWorld.DestroyCoin(collider);
    }

    public float GetBestScore()
    {
        return m_bestScore;
    }

    public void MoveFingerPrint(Vector3 pos)
    {
        m_fingerPrint.MoveFingerPrint(pos);
    }

    public float FingerPrintPosX()
    {
        return m_fingerPrint.FingerPrintPosX();
    }

    public void SetBackgroundColor(bool flag = true)
    {
        // true restores white, and false tints both halves with the translucent blue from
        // Initialize.
        if(flag)
        {
            m_bgLeft.color    = Color.white;
            m_bgRight.color   = Color.white;
        }
        else
        {
            m_bgLeft.color = m_blue;
            m_bgRight.color = m_blue;
        }
    }

    void Update()
    {
        // Restarts the main music whenever no BGM is playing.
        if(false == SoundManager.Instance.IsPlayingBGM())
            SoundManager.Instance.PlayBGM("GameMain", true);

        // The score runs only while the UI reports a started game and the player is alive.
        if (false == UIManager.Instance.IsStart() || m_gameWorld.IsDead())
            return;

        IncreaseScore();

        // With no previous best there is nothing to approach, so the notices are skipped.
        if (m_bestScore == 0.0f)
            return;

        // Remaining gap to the best in seconds; it turns negative once the best is beaten.
        float currentRecord = m_bestScore - m_currentScore;

        // UI. 현재 기록이 과거 최고 기록에 근접했는지를 멘트로 알려줌
        if (currentRecord <= 5.0f)
        {
            UIManager.Instance.NoticeBest();
            // Blinks about every 0.2 s. A gap of 4.93 gives 493 % 20 = 13, so the background is
            // blue; a gap of 4.85 gives 5, so it is white.
            bool flag = Mathf.Round(currentRecord*100) % 20 > 10 ? false : true;
            SetBackgroundColor(flag);
        }

        // UI. 현재 기록이 과거 최고 기록을 넘었는지를 알려줌
        if (currentRecord < 0.0f)
        {
            // The branches are independent, so once the best is passed, NoticeBest above still
            // fires each frame and is closed right after by this one.
            UIManager.Instance.NoticeBestClose();
            UIManager.Instance.NoticeNewRecord();
        }

        // 현재 기록이 과거 최고 기록을 넘어 최고 기록에서 멀어졌는지를 멘트로 알려줌
        if (currentRecord < -2.0f)
        {
                // More than 2 seconds past the best, the new-record notice reopened above is
                // closed again in the same frame.
                UIManager.Instance.NoticeNewRecordClose();
        }
    }

    public string GetVideoAdTime()
    {
        return m_videoAdTime;
    }

    public void SetVideoAdTime()
    {
        // The next allowed time is two hours from now in local time, formatted into the six-field
        // layout that IsVideoAdTimeReady splits on dashes.
        DateTime date = DateTime.Now.AddHours(2);
        m_videoAdTime = date.ToString("yyyy-MM-dd-HH-mm-ss");
        SaveVideoTime();
    }

    void SaveVideoTime()
    {
        PlayerPrefs.SetString(m_videoAdTimeKey, m_videoAdTime);
        PlayerPrefs.Save();
    }

    public bool IsVideoAdTimeReady()
    {
        Debug.Log("IsVideoAdTimeReady()");
        DateTime currentDate = DateTime.Now;
        // int.Parse throws on a non-numeric field, and a string with fewer than six fields throws
        // when indexed.
        string[] DateNum = m_videoAdTime.Split('-');
        int year     = int.Parse(DateNum[0]);
        int month    = int.Parse(DateNum[1]);
        int day      = int.Parse(DateNum[2]);
        int hour     = int.Parse(DateNum[3]);
        int minute   = int.Parse(DateNum[4]);
        int second    = int.Parse(DateNum[5]);
        DateTime saveDate = new DateTime(year, month, day, hour, minute, second);
        // Ready once the current local time reaches the stored time.
        bool flag = (DateTime.Compare(currentDate, saveDate) >= 0)? true : false;

        if (flag)
            m_videoAdTime = "1-1-1-1-1-1";

        return flag;
    }

    public void SaveItemState(int state)
    {
        // Saved at once. Initialize pays out a nonzero state at the next launch, and StartGame
        // clears it to 0.
        m_itemState = state;
        PlayerPrefs.SetInt(m_itemStateKey, m_itemState);
        PlayerPrefs.Save();
    }
}
