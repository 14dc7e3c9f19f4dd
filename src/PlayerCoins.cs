/*
 * A coin counter label. On Start it resets to zero and subscribes to PlayerController's static
 * coin event, then shows the running total that each event passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCoins : MonoBehaviour
{
    private Text m_CoinsCollected;
    
    // Start is called before the first frame update
    void Start()
    {
        m_CoinsCollected = GetComponent<Text>();
        Reset();

        PlayerController._onCoinCollected += OnCoinCollected;
    }

    void OnCoinCollected(int evalue)
    {
        m_CoinsCollected.text = evalue.ToString();
    }

    public void Reset()
    {
        m_CoinsCollected.text = "0";
    }
}
