/*
 * Holds game data behind a lazily created singleton. The current score lives only in memory. The
 * high score, coin bank, ad counter and active skin are written to PlayerPrefsStorage on every set
 * and read back from it on every get. Getters return the stored value, not the private field the
 * setter also assigns, so any script reading the same key sees a value set here.
 */
using System;
using UnityEngine;

public class DataContainer : MonoBehaviour
{
    private static DataContainer m_Instance;
    private int m_PlayerScore;
    public const string Key_HighScore = "KeyHighScore";
    private int m_PlayerHighScore;
    public const string KEY_COINS_BANK = "KeyCoinsBank";
    private int m_CoinsBank;
    public const string KEY_ADCOUNT = "KeyAdCount";
    private PlayerSkin m_PlayerSkin;
    private int m_AdShowCount;
    private const string KEY_ACTIVE_PLAYER_SKIN = "KeyActivePlayerSkin";
    private const string Key_YellowRocketUnlocked = "KeyYellowUnlocked";
    private const string Key_RedRocketUnlocked = "KeyRedUnlocked";
    public const string KEY_SHOP_BUTTON_STATE_GREEN = "KeyShopButtonState_Green";
    public const string KEY_SHOP_BUTTON_STATE_YELLOW = "KeyShopButtonState_Yellow";
    public const string KEY_SHOP_BUTTON_STATE_RED = "KeyShopButtonState_Red";
    public int PlayerScore
    {
        get
        {
            return m_PlayerScore;
        }
        set
        {
            m_PlayerScore = value;
        }
    }
    public int PlayerHighScore
    {
        get
        {
           
            return PlayerPrefsStorage.GetIntData(Key_HighScore);
        }
        set
        {
            m_PlayerHighScore = value;
            PlayerPrefsStorage.SaveData(Key_HighScore, m_PlayerHighScore);
        }
    }
    public int CoinsBank
    {
        get
        {
            return PlayerPrefsStorage.GetIntData(KEY_COINS_BANK);
        }
        set
        {
            m_CoinsBank = value;
            PlayerPrefsStorage.SaveData(KEY_COINS_BANK, m_CoinsBank);
        }
    }
    public int AdCount
    {
        get
        {
            return PlayerPrefsStorage.GetIntData(KEY_ADCOUNT);
        }
        set
        {
            m_AdShowCount = value;
            PlayerPrefsStorage.SaveData(KEY_ADCOUNT, m_AdShowCount);
        }
    }
    /// <summary>
    /// The enum is stored as its integer value and cast back on read, so renumbering PlayerSkin
    /// members changes which skin a saved number maps to.
    /// </summary>
    public PlayerSkin ActivePlayerSkin
    {
        get
        {
            return (PlayerSkin)PlayerPrefsStorage.GetIntData(KEY_ACTIVE_PLAYER_SKIN);
        }
        set
        {
            m_PlayerSkin = value;
            PlayerPrefsStorage.SaveData(KEY_ACTIVE_PLAYER_SKIN, Convert.ToInt32(m_PlayerSkin));
        }
    }
    /// <summary>
    /// On first use this looks for an existing DataContainer in the scene. Only when none exists
    /// does it create one, and only that created object is marked to survive scene loads. Later
    /// calls return the cached reference without searching again.
    /// </summary>
    public static DataContainer Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(DataContainer)) as DataContainer;
                if (m_Instance == null)
                {

                    GameObject l_Container = new GameObject("DataContainer");
                    DontDestroyOnLoad(l_Container);
                    m_Instance = l_Container.AddComponent<DataContainer>();
                }
            }
            return m_Instance;
        }
    }
    void Awake ()
    {
		
	}
	void Start ()
    {
	    
	}
}
