/*
 * Drives one level item's visibility and effects: hits toggle the sprite and a child "ParticleFx"
 * object through coroutines, and while the player's magnet is active, coins pull toward the player
 * and hide themselves. Coins join the shared GameEnties list in Start. The position recorded there
 * is where a collected coin returns after its three-second hidden period.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GameElements : MonoBehaviour
{
    public LevelElements m_LevelElements;
    private Transform m_ParticleFx;
    private Vector3 startPOsition;
    private float m_CoinDistanceFromTarget;
    private void OnEnable()
    {
        GetComponent<SpriteRenderer>().enabled = true;
        m_ParticleFx = transform.Find("ParticleFx");
        ToggleParticleFx(false);
    }
    void Awake()
    {
        // Setting z to 1 in Awake happens before Start records the start position, so resets keep
        // this depth.
        transform.position = new Vector3(transform.position.x, transform.position.y, 1f);
    }
    void Start()
    {
        if (m_LevelElements == LevelElements.PICKUP_COIN)
            GameEnties._gameEnties._GameElements.Add(this);
        startPOsition = transform.position;
    }
    void ToggleParticleFx(bool value)
    {
        if (m_ParticleFx != null)
        {
            m_ParticleFx.gameObject.SetActive(value);
        }
    }
    public void PlayObstaclesFx()
    {
        StartCoroutine(ObstaclesFx());
    }
    public void PlayPickUpFx()
    {
        ToggleParticleFx(true);
    }
    public void CollectItem()
    {
        StartCoroutine(ToggleRenderer());
    }
    IEnumerator ObstaclesFx()
    {
        ToggleParticleFx(true);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(3f);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        ToggleParticleFx(false);
    }
    /// <summary>
    /// Hides the sprite for three seconds, then restores it at the start position and turns the
    /// particles off.
    /// </summary>
    IEnumerator ToggleRenderer()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(3f);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        ResetCoinPosition();
        ToggleParticleFx(false);
    }
    public void ResetCoinPosition()
    {
        transform.position = startPOsition;
        GetComponent<SpriteRenderer>().enabled = true;
    }
    private void Update()
    {
        if (PlayerController.instance.IsMagnetActive)
        {
            if (m_LevelElements == LevelElements.PICKUP_COIN)
            {
                m_CoinDistanceFromTarget = Vector3.Distance(transform.position, PlayerController.instance.transform.position);
                if (m_CoinDistanceFromTarget < 10)
                {
                    // Speed is ThrustMultiplier / 50 units per second, so a multiplier of 500
                    // gives 10 units per second. Inside the 5-unit check below, the coin is
                    // collected.
                    transform.position = Vector3.MoveTowards(transform.position, PlayerController.instance.transform.position, PlayerController.instance.ThrustMultiplier / 50 * Time.deltaTime);
                    if (m_CoinDistanceFromTarget < 5 && GetComponent<SpriteRenderer>().enabled)
                    {
                        // Starts once while the coin is shown, not again while it is hidden.
                        StartCoroutine(ToggleRenderer());
                    }
                }
            }
        }
    }
}
