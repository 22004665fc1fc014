/*
 * Manages three pre-game boosters: shield, double chance and double coins. Each is bought with
 * coins, or switched on for free when an unlimited-coin product is owned. Each click handler flips
 * an active flag, swaps the button icon, plays a sound and saves the combined state through
 * SaveItemState. The Temp flags keep the player's last choice so InitItemState can buy the same
 * items again for the next round. Initialize must run first, because the handlers use the icon
 * references it looks up.
 */
using UnityEngine;
using PelbeLor;

public class UIItem : UIBase
{
    /// <summary>
    /// Index 0 is the shared "active" icon, and indices 1, 2 and 3 are the inactive icons for
    /// shield, chance and coin double. The array therefore needs at least four entries.
    /// </summary>
    public Sprite[] sprite;

    private bool m_itemShield;          // 방패 아이템 발동
    private bool m_itemChance;          // 기회2배 아이템 발동
    private bool m_itemCoinDouble;      // 코인2배 아이템 발동
    private bool m_itemShieldTemp;      // 방패 아이템 사용유무 임시 저장
    private bool m_itemChanceTemp;      // 기회2배 아이템 사용유무 임시 저장
    private bool m_itemCoinDoubleTemp;  // 코인2배 아이템 사용유무 임시 저장

    private UI2DSprite m_itemShieldIcon;
    private UI2DSprite m_itemChanceIcon;
    private UI2DSprite m_itemCoinDoubleIcon;

    public void Initialize()
    {
        m_itemShieldIcon = transform.FindChild("BtShield").GetComponent<UI2DSprite>();
        m_itemChanceIcon = transform.FindChild("BtItemChance").GetComponent<UI2DSprite>();
        m_itemCoinDoubleIcon = transform.FindChild("BtCoinDouble").GetComponent<UI2DSprite>();
        
        m_itemShield = false;
        m_itemChance = false;
        m_itemCoinDouble = false;
        m_itemShieldTemp = false;
        m_itemChanceTemp = false;
        m_itemCoinDoubleTemp = false;
    }

    //===============================================Button Event Start===============================================
    public void OnClickShield()
    {
        // With either unlimited-coin product owned, no coins change hands. The click only swaps
        // the icon and sound before the shared toggle below.
        if (PurchaseManager.Instance.IsProductPurchased("coininfinity") ||
            PurchaseManager.Instance.IsProductPurchased("noadscoininfinity"))
        {
            if (m_itemShield)
            {
                m_itemShieldIcon.sprite2D = sprite[1];

                // Sound Effect
                SoundManager.Instance.PlayDestroyShield();
            }
            else
            {
                m_itemShieldIcon.sprite2D = sprite[0];

                // Sound Effect
                SoundManager.Instance.PlayCoin();
            }
        }
        else if (m_itemShield)
        {
            // Turning an active shield off refunds its 100 coins. A temporary Coin component adds
            // them and is removed right after, then the new total is saved.
            gameObject.AddComponent<Coin>().IncreaseCoin(100);
            Destroy(gameObject.GetComponent<Coin>());

            GameManager.Instance.SaveCurrentCoin();
            GameManager.Instance.SetGetCoin();  // 교환시 보상 표시
            m_itemShieldIcon.sprite2D = sprite[1];

            // Sound Effect
            SoundManager.Instance.PlayDestroyShield();
        }
        else
        {
            // With too few coins to buy, the store opens and the method returns before the toggle,
            // so the shield stays off. A remembered Temp choice is dropped here and its icon
            // reset, so later rounds stop retrying it.
            if (GameManager.Instance.GetAmountCoins() < 100)
            {
                if (m_itemShieldTemp)
                {
                    m_itemShieldIcon.sprite2D = sprite[1];

                    // Sound Effect
                    SoundManager.Instance.PlayDestroyShield();

                    m_itemShieldTemp = false;
                }

                UIManager.Instance.Store(false);
                return;
            }

            // Buying costs 100 coins. For example, 250 coins leaves 150, and the icon switches to
            // sprite[0].
            GameManager.Instance.DecreaseCoin(100);
            GameManager.Instance.SetGetCoin();  // 구매후 보상 표시
            m_itemShieldIcon.sprite2D = sprite[0];

            // Sound Effect
            SoundManager.Instance.PlayCoin();
        }

        // Every path that reaches here flips the flag to match the icon just set. Temp copies the
        // new value as the choice to carry into the next round.
        m_itemShield = !m_itemShield;
        m_itemShieldTemp = m_itemShield;

        SaveItemState();
    }

    /// <summary>
    /// Same flow as OnClickShield, at a price of 300 coins and with sprite[2] as the inactive icon.
    /// </summary>
    public void OnClickItemChance()
    {
        if (PurchaseManager.Instance.IsProductPurchased("coininfinity") ||
            PurchaseManager.Instance.IsProductPurchased("noadscoininfinity"))
        {
            if (m_itemChance)
            {
                m_itemChanceIcon.sprite2D = sprite[2];

                // Sound Effect
                SoundManager.Instance.PlayDestroyShield();
            }
            else
            {
                m_itemChanceIcon.sprite2D = sprite[0];

                // Sound Effect
                SoundManager.Instance.PlayCoin();
            }
        }
        else if (m_itemChance)
        {
            gameObject.AddComponent<Coin>().IncreaseCoin(300);
            Destroy(gameObject.GetComponent<Coin>());

            GameManager.Instance.SaveCurrentCoin();
            GameManager.Instance.SetGetCoin();  // 교환시 보상 표시
            m_itemChanceIcon.sprite2D = sprite[2];

            // Sound Effect
            SoundManager.Instance.PlayDestroyShield();
        }
        else
        {
            if (GameManager.Instance.GetAmountCoins() < 300)
            {
                if (m_itemChanceTemp)
                {
                    m_itemChanceIcon.sprite2D = sprite[2];

                    // Sound Effect
                    SoundManager.Instance.PlayDestroyShield();

                    m_itemChanceTemp = false;
                }

                UIManager.Instance.Store(false);
                return;
            }

            GameManager.Instance.DecreaseCoin(300);
            GameManager.Instance.SetGetCoin();  // 구매후 보상 표시
            m_itemChanceIcon.sprite2D = sprite[0];

            // Sound Effect
            SoundManager.Instance.PlayCoin();
        }

        m_itemChance = !m_itemChance;
        m_itemChanceTemp = m_itemChance;

        SaveItemState();
    }

    /// <summary>
    /// Same flow as OnClickShield, at a price of 500 coins and with sprite[3] as the inactive icon.
    /// </summary>
    public void OnClickCoinDouble()
    {
        if (PurchaseManager.Instance.IsProductPurchased("coininfinity") ||
            PurchaseManager.Instance.IsProductPurchased("noadscoininfinity"))
        {
            if (m_itemCoinDouble)
            {
                m_itemCoinDoubleIcon.sprite2D = sprite[3];

                // Sound Effect
                SoundManager.Instance.PlayDestroyShield();
            }
            else
            {
                m_itemCoinDoubleIcon.sprite2D = sprite[0];

                // Sound Effect
                SoundManager.Instance.PlayCoin();
            }
        }
        else if (m_itemCoinDouble)
        {
            gameObject.AddComponent<Coin>().IncreaseCoin(500);
            Destroy(gameObject.GetComponent<Coin>());

            GameManager.Instance.SaveCurrentCoin();
            GameManager.Instance.SetGetCoin();  // 교환시 보상 표시
            m_itemCoinDoubleIcon.sprite2D = sprite[3];

            // Sound Effect
            SoundManager.Instance.PlayDestroyShield();
        }
        else
        {
            if (GameManager.Instance.GetAmountCoins() < 500)
            {
                if (m_itemCoinDoubleTemp)
                {
                    m_itemCoinDoubleIcon.sprite2D = sprite[3];

                    // Sound Effect
                    SoundManager.Instance.PlayDestroyShield();

                    m_itemCoinDoubleTemp = false;
                }

                UIManager.Instance.Store(false);
                return;
            }

            GameManager.Instance.DecreaseCoin(500);
            GameManager.Instance.SetGetCoin();  // 구매후 보상 표시
            m_itemCoinDoubleIcon.sprite2D = sprite[0];

            // Sound Effect
            SoundManager.Instance.PlayCoin();
        }

        m_itemCoinDouble = !m_itemCoinDouble;
        m_itemCoinDoubleTemp = m_itemCoinDouble;

        SaveItemState();
    }
    //===============================================Button Event End=================================================

    //아이템 상태 초기화
    //아이템버튼을 눌러 얻은 아이템들을 활성할 것인지 선택.
    public void InitItemState()
    {
        // Active flags are cleared first so each OnClick call below takes its buy path or free
        // path rather than the refund path. This charges again for every remembered item unless an
        // unlimited-coin product is owned.
        m_itemShield = false;
        m_itemChance = false;
        m_itemCoinDouble = false;
        
        // For example, with only the shield remembered and 150 coins, the shield is bought again
        // and leaves 50 coins, while chance and coin double just show their inactive icons. If
        // coins run short, that handler opens the store and forgets the choice.
        if (m_itemShieldTemp)
        {
            OnClickShield();
        }
        else
        {
            m_itemShieldIcon.sprite2D = sprite[1];
        }
        
        if (m_itemChanceTemp)
        {
            OnClickItemChance();
        }
        else
        {
            m_itemChanceIcon.sprite2D = sprite[2];
        }
        
        if (m_itemCoinDoubleTemp)
        {
            OnClickCoinDouble();
        }
        else
        {
            m_itemCoinDoubleIcon.sprite2D = sprite[3];
        }

        // Covers the case where no handler ran, so the saved state still reflects the cleared
        // flags.
        SaveItemState();
    }
    
    //현재 게임에서 아이템의 활성유무.
    public bool IsItemShield()
    {
        return m_itemShield;
    }

    public bool IsItemChance()
    {
        return m_itemChance;
    }

    public bool IsItemCoinDouble()
    {
        return m_itemCoinDouble;
    }

    //아이템 상태 세이브
    void SaveItemState()
    {
        // Packs the three flags into decimal digits: shield in the ones, chance in the tens and
        // coin double in the hundreds. For example, shield plus coin double gives 1 + 100 = 101.
        int itemState = (m_itemShield ? 1 : 0) +
                        (m_itemChance ? 10 : 0) +
                        (m_itemCoinDouble ? 100 : 0);

        GameManager.Instance.SaveItemState(itemState);
    }
}
