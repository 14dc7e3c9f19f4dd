/*
 * A shop button for one rocket skin. Its state is stored per skin through PlayerPrefsStorage, read
 * back before each use, passed to Shopify on a click and shown as the button label. The state is
 * re-read from storage every time instead of being taken from the field, because Shopify's
 * purchase and select steps rewrite the stored state of every skin.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// These values are stored as their integer values (NONE 0, BOUGHT 1, BUY 2, SELECTED 3), so
/// reordering the members changes what already saved states mean.
/// </summary>
public enum BuyButtonState
{
    NONE,
    BOUGHT, 
    BUY,
    SELECTED
}

public class BuyButton : ButtonClick
{
    public PlayerSkin m_PlayerSkin;
    public Text m_ButtonText;
    public string m_ItemCost;
    [SerializeField]
    private Shopify m_Shopify;
    [SerializeField]
    private BuyButtonState m_BuyButtonState;

    private int m_Value_ShopButtonState;

    public override void OnPointerClick(PointerEventData eventData)
    {
        // Get the player skin's shop button state.
        GetShopButtonState();

        // Process button press, takes care of purchase and state changes
        m_Shopify.ProcessButton(m_PlayerSkin, m_BuyButtonState);
        // Refreshing re-reads storage, so the label matches whatever Shopify just stored.
        RefreshButtons();
    }

    // Start is called before the first frame update
    void Start()
    {
        GetShopButtonState();
        RefreshButtons();
    }

    public void RefreshButtons()
    {
        GetShopButtonState();

        switch (m_BuyButtonState)
        {
            case BuyButtonState.BUY:
                m_ButtonText.text = m_ItemCost;
                break;
            case BuyButtonState.BOUGHT:
                m_ButtonText.text = "SELECT";
                break;
            case BuyButtonState.SELECTED:
                m_ButtonText.text = "SELECTED";
                break;
            // NONE leaves the label text as it was.
            default:
                break;
        }
    }

    public void OnEnable()
    {
        RefreshButtons();
    }

    private void GetShopButtonState()
    {
        // When nothing is stored, these defaults apply: green starts SELECTED, and yellow and red
        // start at BUY. A skin outside these three keeps the serialized state.
        switch (m_PlayerSkin)
        {
            case PlayerSkin.GREEN:
                m_BuyButtonState = (BuyButtonState)PlayerPrefsStorage.GetIntData(DataContainer.KEY_SHOP_BUTTON_STATE_GREEN, (int)BuyButtonState.SELECTED);
                break;
            case PlayerSkin.YELLOW:
                m_BuyButtonState = (BuyButtonState)PlayerPrefsStorage.GetIntData(DataContainer.KEY_SHOP_BUTTON_STATE_YELLOW, (int)BuyButtonState.BUY);
                break;
            case PlayerSkin.RED:
                m_BuyButtonState = (BuyButtonState)PlayerPrefsStorage.GetIntData(DataContainer.KEY_SHOP_BUTTON_STATE_RED, (int)BuyButtonState.BUY);
                break;
            default:
                break;
        }

    }
}
