/*
 * The shop logic behind the BuyButtons. Each skin's state is stored under its own key, and a
 * button click passes that state here: BUY spends banked coins, BOUGHT selects the skin, and
 * SELECTED sets it as active again. After each change, the listed buttons refresh from storage and
 * the coin label shows DataContainer's bank. Start stores the initial states the first time the
 * shop runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shopify : MonoBehaviour
{
    [SerializeField]
    private List<BuyButton> m_ShopButtons;
    [SerializeField]
    private Text m_TxtCoins;

    /// <summary>
    /// Costs in banked coins. Green has no cost.
    /// </summary>
    public const int YellowRocketCost = 5000;
    public const int RedRocketCost = 10000;

    public GameObject MessageBox;

    // Start is called before the first frame update
    void Start()
    {
        ShowCoinsOnHud();

        // A value of -1 marks an absent key. Only the green key is checked, so all three states
        // are written together the first time.
        if(PlayerPrefsStorage.GetIntData(DataContainer.KEY_SHOP_BUTTON_STATE_GREEN,-1) == -1)
        {
            PlayerPrefsStorage.SaveData(DataContainer.KEY_SHOP_BUTTON_STATE_GREEN,(int)BuyButtonState.SELECTED);
            PlayerPrefsStorage.SaveData(DataContainer.KEY_SHOP_BUTTON_STATE_RED,(int)BuyButtonState.BUY);
            PlayerPrefsStorage.SaveData(DataContainer.KEY_SHOP_BUTTON_STATE_YELLOW,(int)BuyButtonState.BUY);
        }

        foreach (var item in m_ShopButtons)
        {
            item.RefreshButtons();
        }
    }

    public void ProcessButton(PlayerSkin playerSkin,BuyButtonState buyButtonState)
    {
        switch (buyButtonState)
        {
            case BuyButtonState.BUY:
                ProcessPurchase(playerSkin, buyButtonState);
                break;
            case BuyButtonState.BOUGHT:
                SelectRocket(playerSkin);
                break;
            case BuyButtonState.SELECTED:
                // Clicking an already selected skin only sets it as the active skin. Nothing in
                // storage changes.
                DataContainer.Instance.ActivePlayerSkin = playerSkin;
                break;
        }
        ShowCoinsOnHud();
    }

    private void ProcessPurchase(PlayerSkin playerSkin,BuyButtonState buyButtonState)
    {
        // Green keeps a cost of 0, so its purchase passes the check, but no state is stored for
        // it.
        int playerCost = 0;

        switch (playerSkin)
        {
            case PlayerSkin.GREEN:
                
                break;
            case PlayerSkin.YELLOW:
                playerCost = YellowRocketCost;
                break;
            case PlayerSkin.RED:
                playerCost = RedRocketCost;
                break;
        }

        int bankCash = DataContainer.Instance.CoinsBank;

        // Example: a bank of 6000 buying yellow at 5000 leaves 1000 and stores BOUGHT. With 4000,
        // the bank is untouched and the message box opens.
        if (bankCash >= playerCost)
        {
            bankCash -= playerCost;
            DataContainer.Instance.CoinsBank = bankCash;
            Debug.Log("Purchase successful");
            // Buying does not select the skin. It becomes BOUGHT, and a second click then selects
            // it.
            buyButtonState = BuyButtonState.BOUGHT;
            switch (playerSkin)
            {
                case PlayerSkin.YELLOW:
                    PlayerPrefsStorage.SaveData(DataContainer.KEY_SHOP_BUTTON_STATE_YELLOW, System.Convert.ToInt32(buyButtonState));
                    break;
                case PlayerSkin.RED:
                    PlayerPrefsStorage.SaveData(DataContainer.KEY_SHOP_BUTTON_STATE_RED, System.Convert.ToInt32(buyButtonState));
                    break;

            }

            foreach (var item in m_ShopButtons)
            {
                item.RefreshButtons();
            }
        }
        else
        {
            ShowMessage(true);
        }
        ShowCoinsOnHud();
    }


    private void SelectRocket(PlayerSkin playerSkin)
    {
        // The chosen skin is stored as SELECTED, and every other skin not at BUY is stored as
        // BOUGHT, so skins that haven't been bought stay at BUY. A key that reads back its default
        // of 0 counts as not BUY and is stored as BOUGHT.
        switch (playerSkin)
        {
            case PlayerSkin.GREEN:
                PlayerPrefsStorage.SaveData(DataContainer.KEY_SHOP_BUTTON_STATE_GREEN, (int)BuyButtonState.SELECTED);
                if(PlayerPrefsStorage.GetIntData(DataContainer.KEY_SHOP_BUTTON_STATE_RED,0) != (int)BuyButtonState.BUY)
                {
                    PlayerPrefsStorage.SaveData(DataContainer.KEY_SHOP_BUTTON_STATE_RED, (int)BuyButtonState.BOUGHT);
                }
                if(PlayerPrefsStorage.GetIntData(DataContainer.KEY_SHOP_BUTTON_STATE_YELLOW,0) != (int)BuyButtonState.BUY)
                {
                    PlayerPrefsStorage.SaveData(DataContainer.KEY_SHOP_BUTTON_STATE_YELLOW, (int)BuyButtonState.BOUGHT);
                }
                break;
            case PlayerSkin.RED:
                PlayerPrefsStorage.SaveData(DataContainer.KEY_SHOP_BUTTON_STATE_RED, (int)BuyButtonState.SELECTED);
                if(PlayerPrefsStorage.GetIntData(DataContainer.KEY_SHOP_BUTTON_STATE_GREEN,0) != (int)BuyButtonState.BUY)
                {
                    PlayerPrefsStorage.SaveData(DataContainer.KEY_SHOP_BUTTON_STATE_GREEN, (int)BuyButtonState.BOUGHT);
                }
                if(PlayerPrefsStorage.GetIntData(DataContainer.KEY_SHOP_BUTTON_STATE_YELLOW,0) != (int)BuyButtonState.BUY)
                {
                    PlayerPrefsStorage.SaveData(DataContainer.KEY_SHOP_BUTTON_STATE_YELLOW, (int)BuyButtonState.BOUGHT);
                }
                break;
            case PlayerSkin.YELLOW:
                PlayerPrefsStorage.SaveData(DataContainer.KEY_SHOP_BUTTON_STATE_YELLOW, (int)BuyButtonState.SELECTED);
                if(PlayerPrefsStorage.GetIntData(DataContainer.KEY_SHOP_BUTTON_STATE_RED,0) != (int)BuyButtonState.BUY)
                {
                    PlayerPrefsStorage.SaveData(DataContainer.KEY_SHOP_BUTTON_STATE_RED, (int)BuyButtonState.BOUGHT);
                }
                if(PlayerPrefsStorage.GetIntData(DataContainer.KEY_SHOP_BUTTON_STATE_GREEN,0) != (int)BuyButtonState.BUY)
                {
                    PlayerPrefsStorage.SaveData(DataContainer.KEY_SHOP_BUTTON_STATE_GREEN, (int)BuyButtonState.BOUGHT);
                }
                break;
        }
        
        // The rocket sprite changes at once, and StartFlying applies the same active skin again at
        // the next run.
        DataContainer.Instance.ActivePlayerSkin = playerSkin;
        GameEnties._gameEnties._playerController.ChangeTheplayerColor(playerSkin);

        // Every button re-reads storage, so the previous selection's label turns back to SELECT.
        foreach (var item in m_ShopButtons)
        {
            item.RefreshButtons();
        }
    }

    /// <summary>
    /// Shows or hides the message box. A failed purchase calls this with true.
    /// </summary>
    public void ShowMessage(bool value)
    {
        MessageBox.SetActive(value);
    }

    void ShowCoinsOnHud()
    {
        // Reads the bank each time it is called, so the label reflects purchases and the coins
        // StopRocket banks.
        m_TxtCoins.text = "" + DataContainer.Instance.CoinsBank;
    }
}
