/*
 * In-game overlay for the READY/START countdown text, the elapsed time, the best-score and
 * new-record notices, and floating "+N" coin labels. Initialize caches the labels, hides
 * everything through End, and finds the world and UI cameras by name. The coin notices place a
 * label at the player's on-screen position. Update then drifts each visible label upward and
 * shifts its color until the label hides itself.
 */
using UnityEngine;
using PelbeLor;

public class UINotice : UIBase
{
	private UILabel m_lbNoticeStartItem;
	private UILabel m_lbGetCoin;
    private UILabel m_lbGetDogMop;
    private UILabel m_lbNoticeBest;
    private UI2DSprite m_NoticeNewRecord;
    
    private bool m_isStart;
    private int m_startCnt;

    // 화면에 GetCoin이 얼마나 남아 있는지
    private Camera m_mainCamera;
    private Camera m_uiCamera;
    private float m_colorCoin;
    private float m_colorDogMop;
    
	// Build Notice Window
	public void Initialize()
    {
		m_lbNoticeStartItem = transform.FindChild("LbNoticeStartItem").GetComponent<UILabel>();
		m_lbGetCoin = transform.FindChild("LbGetCoin").GetComponent<UILabel>();
        m_lbGetDogMop = transform.FindChild("LbGetDogMop").GetComponent<UILabel>();
        m_lbNoticeBest = transform.FindChild("LbNoticeBest").GetComponent<UILabel>();
		m_NoticeNewRecord = transform.FindChild("NoticeNewRecord").GetComponent<UI2DSprite>();
        End();

        // Cameras are matched by exact object name, and both coin notices depend on each being
        // found here.
        foreach(Camera camera in Camera.allCameras)
        {
            if(camera.name == "Main Camera")
            {
                m_mainCamera = camera;
            }

            if(camera.name == "Camera")
            {
                m_uiCamera = camera;
            }
        }
	}

    public void SetReady()
    {
        LbNoticeOpen();

        // Resets the countdown so SetStart counts its calls from zero.
        m_startCnt = 0;
        m_isStart = false;
        m_lbNoticeStartItem.text = "READY!";
    }

    public void SetStart()
    {
        ++m_startCnt;
        // Calls one to three after SetReady show START and set the started flag. The fourth call
        // hides the label instead.
        if (m_startCnt >= 4)
        {
            LbNoticeClose();
            return;
        }

        LbNoticeOpen();
        m_isStart = true;
        m_lbNoticeStartItem.text = "START!";
    }

    public bool IsStart()
    {
        return m_isStart;
    }

    public void End()
    {
        m_isStart = false;
		m_lbGetCoin.gameObject.SetActive(false);
        m_lbGetDogMop.gameObject.SetActive(false);
        LbNoticeBestClose();
        NoticeNewRecordClose();
        LbNoticeClose();
    }
    
    // 시간 표시
    public void SetTime(float time)
    {
        // For example, 3.14159 shows as "3.142s".
        m_lbNoticeStartItem.text = time.ToString("F3") + "s";
    }
    
    /*
     * 게임 안내 메시지 출력
     */

    // 인게임 메시지 닫기
    public void LbNoticeClose()
    {
        m_lbNoticeStartItem.gameObject.SetActive(false);
    }
	
    // 인게임 메시지 열기
    public void LbNoticeOpen()
    {
        m_lbNoticeStartItem.gameObject.SetActive(true);
    }

    // 인게임 코인 획득 메시지
    public void NoticeGetCoins(int coin)
    {
        m_lbGetCoin.gameObject.SetActive(true);
        m_lbGetCoin.text = "+" + coin.ToString();

        // 월드상 좌표를 스크린 좌표로 변경
        // 스크린 좌표를 UICamera상의 유니티 좌표로 변경
        Vector3 point = GameManager.Instance.GetPlayerTransform().position;
        // Converts through screen space so the label, which lives under the UI camera, appears
        // over the player as the main camera sees it.
        Vector3 point2 = m_mainCamera.WorldToScreenPoint(point);
        Vector3 point3 = m_uiCamera.ScreenToWorldPoint(point2);
        m_lbGetCoin.transform.position = point3;

		// 시작 색 지정
        m_lbGetCoin.color = new Color(0f, 0f, 0f, 1f);
        // Seeds the value that MoveLabelCoin raises each frame. The black color set above is
        // replaced on the next Update.
        m_colorCoin = .156f;
    }

    // 인게임 맙, 독 코인 획득
    public void NoticeGetMopDog(int coin, string name)
    {
        m_lbGetDogMop.gameObject.SetActive(true);
        m_lbGetDogMop.text = "+" + coin.ToString();

        // 월드상 좌표를 스크린 좌표로 변경
        // 스크린 좌표를 UICamera상의 유니티 좌표로 변경
        Vector3 point = GameManager.Instance.GetPlayerTransform().position;
        // The y value is made non-negative before projection, so a player below zero places the
        // label at the mirrored height above it.
        point.y = Mathf.Abs(point.y);
        Vector3 point2 = m_mainCamera.WorldToScreenPoint(point);
        Vector3 point3 = m_uiCamera.ScreenToWorldPoint(point2);
        float lbPosX = m_lbGetDogMop.transform.position.x;

        // Only the sign of the label's own current x is chosen here: "Dog" puts it on the negative
        // side, and any other name on the positive side. For example, x 0.8 becomes -0.8 for Dog
        // and stays 0.8 otherwise.
        if(name == "Dog")
        {
            point3.x = lbPosX < 0 ? lbPosX : -1f * lbPosX;
        }
        else
        {
            point3.x = lbPosX < 0 ? -1f * lbPosX : lbPosX;
        }

        Debug.Log(name + ": " + point3.x);

        m_lbGetDogMop.transform.position = point3;

        // 시작 색 지정
        m_lbGetDogMop.color = new Color(0f, 0f, 0f, 1f);
        m_colorDogMop = .156f;
    }

    // 인게임 베스트 기록 표시
    public void NoticeBest()
    {
        m_lbNoticeBest.gameObject.SetActive(true);

        m_lbNoticeBest.text = "BEST " + GameManager.Instance.GetBestScore().ToString("F3") + "s";
    }

    // 인게임 베스트 기록 숨김
    public void LbNoticeBestClose()
    {
        m_lbNoticeBest.gameObject.SetActive(false);
    }

    // 인게임 신기록 표시
    public void NoticeNewRecord()
    {
        m_NoticeNewRecord.gameObject.SetActive(true);
    }

    public void NoticeNewRecordClose()
    {
        m_NoticeNewRecord.gameObject.SetActive(false);
    }

    private float GetCameraRange()
    {
        Vector3 screenHM = new Vector3(Camera.main.pixelWidth, Camera.main.pixelHeight);
        return m_mainCamera.ScreenToWorldPoint(screenHM).x;
    }

    void Update()
    {
        // 인게임 코인 획득 메시지가 보이고 있는 경우
		if(m_lbGetCoin.gameObject.activeSelf)
        {
			MoveLabelCoin(m_lbGetCoin, ref m_colorCoin);
        }

        if (m_lbGetDogMop.gameObject.activeSelf)
        {
            MoveLabelCoin(m_lbGetDogMop, ref m_colorDogMop);
        }
    }

    void MoveLabelCoin(UILabel label, ref float color)
    {
        // 위로 올라가는 모션
        Vector3 pos = label.transform.position;
        // The label rises 0.1 world units per second of frame time.
        pos.y += Time.deltaTime / 10f;
        label.transform.position = pos;

        color += Time.deltaTime / 10f;
        // Red follows the value while green and blue run four times faster. Starting at 0.156, the
        // label hides once the value reaches 0.25, about 0.94 seconds after the notice.
        float tmpColor = color * 4f;
        label.color = new Color(color, tmpColor, tmpColor, 1f);

        if (tmpColor >= 1f)
        {
            label.gameObject.SetActive(false);
        }
    }
}
