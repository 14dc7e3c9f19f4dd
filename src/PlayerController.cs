/*
 * Drives the player rocket through a run. StartFlying resets the rocket and starts a 1.8 second
 * countdown, after which physics and thrust switch on, and each fixed step then applies rotation
 * input and thrust. Pickups and hits arrive through the trigger and collision callbacks, which add
 * coins, start timed power-up coroutines or end the run. Ending the run banks the coins into
 * DataContainer and, after one second, stops game time and opens the game-over screen. The
 * power-up coroutines share the thrust, invincibility and coin-value fields, so each one restores
 * them with regard to the others, and OnRestart resets all of them before starting again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Found in the scene the first time it is used. If none exists, a new persistent GameObject
    /// gets the component, and AddComponent runs its Awake at once.
    /// </summary>
    public static PlayerController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PlayerController)) as PlayerController;
                if (_instance == null)
                {
                    GameObject go = new GameObject("PlayerController");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<PlayerController>();
                }
            }

            return _instance;
        }
    }

    public bool IsSpeedBoostActive
    {
        get { return m_IsSpeedBoostActive; }
        set { m_IsSpeedBoostActive = value; }
    }

    public bool IsMagnetActive
    {
        get { return m_IsMagnetActive; }
        set { m_IsMagnetActive = value; }
    }

    public bool IsShieldActive
    {
        get { return m_IsShieldActive; }
        set { m_IsShieldActive = value; }
    }

    public float ThrustMultiplier
    {
        get { return m_ThrustMultiplier; }
        set { m_ThrustMultiplier = value; }
    }

    public float AngularVelocity
    {
        get { return m_RotationSpeed; }
        set { m_RotationSpeed = value; }
    }

    /// <summary>
    /// Reads and writes the Rigidbody2D directly, so it works only after Awake has fetched the
    /// body.
    /// </summary>
    public float AngularDrag
    {
        get { return m_Rigidbody.angularDrag; }
        set { m_Rigidbody.angularDrag = value; }
    }

    private GameObject m_PlayerRocket;

    [SerializeField]
    private float m_ThrustMultiplier = 5f;
    /// <summary>
    /// Captured in Awake before anything changes the thrust. OnRestart returns to this value, which
    /// also drops any thrust set from PlayButton's fields.
    /// </summary>
    private float m_StartThrust;
    [SerializeField]
    private float m_MaxThrust = 300f;
    [SerializeField]
    private float m_ThrustBoostSpeed = 375f;

    [SerializeField]
    private bool m_CanThrust;
    [SerializeField]
    private float m_RotationSpeed = 3f;

    private bool m_CanTurn;
    private bool m_IsSpeedBoostActive;

    private Rigidbody2D m_Rigidbody;

    private Camera m_Camera;
    Vector3 m_StartPosition = new Vector3(0, -40.9f, 2f);

    [SerializeField]
    private bool m_IsInvincible;
    private bool m_IsDead;

    /// <summary>
    /// Indexed by the active skin's enum value, so it needs one entry per PlayerSkin, in GREEN,
    /// YELLOW, RED order.
    /// </summary>
    [SerializeField]
    private GameObject[] Explosions;
    [SerializeField]
    private GameObject m_RocketTrail;
    [SerializeField]
    private GameObject m_ShieldFxObj;
    [SerializeField]
    private GameObject m_SpeedBoostFxObj;
    [SerializeField]
    private GameObject m_MagnetFxObj;
    /// <summary>
    /// The run's coin total. Each coin event passes this total, not the amount just gained.
    /// </summary>
    [SerializeField]
    private int m_CoinsCollected;
    [SerializeField]
    private int m_RedGemBonus = 10;

    private bool m_IsMagnetActive;
    private bool m_IsShieldActive;

    /// <summary>
    /// The length of every timed power-up, in scaled seconds, so pausing also pauses it.
    /// </summary>
    private float m_PowerUpActiveTime = 5f;

    private static PlayerController _instance;

    public GameObject GameOverUi;
    // Counter
    [SerializeField]
    private GameObject CounterSprites;
    public float timer;
    /// <summary>
    /// The number of coins added per coin pickup. Coin multipliers raise it for their duration.
    /// </summary>
    private int m_CoinValue = 1;


    public List<Sprite> _PlayerColors;

    public PlayerCoins _PlayerCoins;

    public delegate void OnCOinColleted(int coinsGained);
    /// <summary>
    /// Invoked without a null check, so a handler must be attached before any coin or gem is
    /// collected. PlayerCoins attaches one in its Start.
    /// </summary>
    public static OnCOinColleted _onCoinCollected;


    private void Awake()
    {
        m_PlayerRocket = this.gameObject;
        m_Camera = FindObjectOfType<Camera>();
        m_Rigidbody = m_PlayerRocket.GetComponent<Rigidbody2D>();
        // Starts kinematic, so the rocket hangs still until the countdown ends.
        m_Rigidbody.isKinematic = true;
        m_RocketTrail.SetActive(false);
        m_StartThrust = m_ThrustMultiplier;
    }

    // Start is called before the first frame update
    void Start()
    {
        m_CoinsCollected = 0;
        
    }

    private void FixedUpdate()
    {
        DoRotation();
        ApplyThrust();

    }

    private void ApplyThrust()
    {
        if (m_CanThrust)
        {
            // Zeroing the velocity each step means speed never builds up across steps, gravity's
            // included. Motion comes only from this step's force along the rocket's current up
            // direction, so a higher multiplier means a directly higher speed.
            m_Rigidbody.velocity = Vector3.zero;
            Vector3 upForce = transform.up * m_ThrustMultiplier;
            m_Rigidbody.AddForce(upForce, ForceMode2D.Force);
        }
    }

    private void Update()
    {
        MultiplyThrust();
    }

    private void MultiplyThrust()
    {
        if (!m_IsDead && m_ThrustMultiplier < m_MaxThrust)
        {
        }
    }

    private void ToggleCounter(bool value)
    {
        CounterSprites.SetActive(value);
    }

    private void DoRotation()
    {
        if (m_CanTurn)
        {
            // Angular velocity is set outright, not added to. With both arrow keys held, the right
            // arrow wins because it is applied last. Positive values turn counterclockwise.
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                m_Rigidbody.angularVelocity = m_RotationSpeed;
            }

            if (Input.GetKey(KeyCode.RightArrow))
            {
                m_Rigidbody.angularVelocity = -m_RotationSpeed;
            }

            if (Input.GetMouseButton(0))
            {
                // Pointer steering works through named colliders: only a hit on an object named
                // RayDetectorLeft or RayDetectorRight turns the rocket, and any other hit does
                // nothing.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                RaycastHit2D hit = Physics2D.Raycast(ray.origin,ray.direction,Mathf.Infinity);

                if(hit.collider != null)
                {
                    if(hit.collider.gameObject.name == "RayDetectorLeft")
                    {
                        m_Rigidbody.angularVelocity = m_RotationSpeed;
                    }
                    
                    if(hit.collider.gameObject.name == "RayDetectorRight")
                    {
                        m_Rigidbody.angularVelocity = -m_RotationSpeed;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Puts the rocket back at its start position and rotation without touching physics or any
    /// flag.
    /// </summary>
    public void MakePlayerReady()
    {
        m_PlayerRocket.transform.position = m_StartPosition;
        m_PlayerRocket.transform.rotation = Quaternion.identity;

    }

    /// <summary>
    /// The 1.8 second wait runs on scaled time, so it only advances while the time scale is above
    /// zero, which PlayButton and RestartButton set.
    /// </summary>
    IEnumerator StartAfterCounter()
    {
        ToggleCounter(true);
        m_Rigidbody.isKinematic = true;
        m_Rigidbody.freezeRotation = true;
        yield return new WaitForSeconds(1.8f);

        if(!GameEnties._gameEnties._AudioPlayer.IsplayingSound(Sounds.ROCKETEXHAUST_LOOP))
        {
            GameEnties._gameEnties._AudioPlayer.PlaySound(Sounds.ROCKETEXHAUST_LOOP,true,0.1f,false);
        }
        
        ToggleCounter(false);
        m_CanThrust = true;
        // Physics and thrust switch on only here, after the countdown. Until then the body stays
        // kinematic with its rotation frozen.
        m_Rigidbody.isKinematic = false;
        m_Rigidbody.freezeRotation = false;
        
    }

    /// <summary>
    /// Moves level coins back through ResetCoinPosition and zeroes the HUD counter, but leaves
    /// m_CoinsCollected to Start and OnRestart. The countdown coroutine runs only up to its first
    /// wait before the flags below are set.
    /// </summary>
    public void StartFlying()
    {
        ChangeTheplayerColor(DataContainer.Instance.ActivePlayerSkin);

        foreach (var item in GameEnties._gameEnties._GameElements)
        {
            // When restart reset pos
            if(item.m_LevelElements == LevelElements.PICKUP_COIN)
            {
                item.ResetCoinPosition();
            }
        }

        _PlayerCoins.Reset();

        m_PlayerRocket.transform.position = m_StartPosition;
        m_PlayerRocket.transform.rotation = Quaternion.identity;
        StartCoroutine(StartAfterCounter());
        
        m_IsSpeedBoostActive = false;
        m_CanTurn = true;
        m_PlayerRocket.GetComponent<SpriteRenderer>().enabled = true;
        m_RocketTrail.SetActive(true);
        m_IsDead = false;
        // ExplodeOnContact shows the explosion of the skin flown then, so each skin's is hidden.
        foreach (GameObject explosion in Explosions)
        {
            explosion.SetActive(false);
        }
        m_ShieldFxObj.SetActive(false);
        m_SpeedBoostFxObj.SetActive(false);
        m_MagnetFxObj.SetActive(false);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("Collided with: " + collision.gameObject.name);

        // Only solid walls are handled here. Walls set as triggers go through OnTriggerEnter2D
        // instead.
        if (collision.gameObject.tag == "Wall")
        {
            if (!m_IsInvincible)
            {
                if (!m_IsDead)
                {
                    // The dead flag stops a second hit from starting another StopRocket.
                    m_IsDead = true;
                    ExplodeOnContact();
                    StartCoroutine(StopRocket());
                }
            }
            // This runs even while the rocket is invincible, so a shielded or boosted rocket is
            // turned upright after striking a wall.
            transform.rotation = Quaternion.identity;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Every object with these tags, or tagged PickUp, must carry GameElements, because both
        // handlers read it.
        if (collision.tag == "Obstacle" || collision.tag == "Wall")
        {
            HitByObstacle(collision);
        }

        if (collision.tag == "PickUp")
        {
            CollectPowerUp(collision);
        }
    }

    private void CollectPowerUp(Collider2D collider) //powerUps
    {
        // GameElements' own collect step and effect run for every pickup. Types not listed below
        // get nothing more.
        collider.gameObject.GetComponent<GameElements>().CollectItem();
        collider.gameObject.GetComponent<GameElements>().PlayPickUpFx();

        switch (collider.gameObject.GetComponent<GameElements>().m_LevelElements)
        {
            case LevelElements.PICKUP_COIN:
                CollectCoins();
                break;
            case LevelElements.PICKUP_POWERUP_SPEEDBOOST:
                StartCoroutine(ActivateSpeedBoost());
                break;
            case LevelElements.PICKUP_POWERUP_SHIELD:
                StartCoroutine(ActivateShield());
                break;
            case LevelElements.PICKUP_POWERUP_x2:
                StartCoroutine(CoinMultiplier(2));
                break;
            case LevelElements.PICKUP_POWERUP_x3:
                StartCoroutine(CoinMultiplier(3));
                break;
            case LevelElements.PICKUP_MAGNET:
                StartCoroutine(ActivateMagnet());
                break;
            case LevelElements.PICKUP_RED_GEM:
                CollectGem();
                break;
        }

    }


    private void HitByObstacle(Collider2D collider)
    {
        if (!m_IsInvincible)
        {
            Debug.Log("Collided with: " + collider.gameObject.name + " at position: " + collider.gameObject.transform.localPosition.ToString());
            

            // Only birds and enemy rockets play their own effect on impact. An invincible rocket
            // skips the whole block: no effect and no death.
            if(collider.gameObject.GetComponent<GameElements>().m_LevelElements == LevelElements.ENEMY_BIRD || collider.gameObject.GetComponent<GameElements>().m_LevelElements == LevelElements.ENEMY_ROCKET)
            {
                collider.gameObject.GetComponent<GameElements>().PlayObstaclesFx();
            }
            if (!m_IsDead)
            {
                m_IsDead = true;
                ExplodeOnContact();
                StartCoroutine(StopRocket());
            }
        }
    }

    IEnumerator StopRocket()
    {
        m_Rigidbody.velocity = Vector3.zero;
        m_CanThrust = false;
        m_Rigidbody.isKinematic = true;
        m_CanTurn = false;
        // The score and bank are written before the wait. Example: 12 coins with a bank of 100
        // gives a score of 12 and a bank of 112.
        DataContainer.Instance.PlayerScore = m_CoinsCollected;
        DataContainer.Instance.CoinsBank += m_CoinsCollected;
        yield return new WaitForSeconds(1f);

        // Game time stops after the explosion has played for one scaled second.
        Time.timeScale = 0f;
        GameEnties._gameEnties._currentActiveMenu = GameOverUi;
        GameEnties._gameEnties._AudioPlayer.StopAllsounds();
        GameOverUi.SetActive(true);
        GameOverUi.GetComponent<GameOverScreen>().Init();
        m_IsSpeedBoostActive = false;
        // Cancels any power-up coroutines still waiting, so their end steps never run. The flags
        // they would clear stay set until OnRestart.
        StopAllCoroutines();
    }

    private void ExplodeOnContact()
    {
        Debug.Log("Exploding...");
        GameEnties._gameEnties._AudioPlayer.StopSound(Sounds.ROCKETEXHAUST_LOOP);
        GameEnties._gameEnties._AudioPlayer.PlaySound(Sounds.ROCKETEXPLOSION_01,false, 1, false);
        // Shows the explosion for the active skin, chosen by its enum index.
        Explosions[(int)DataContainer.Instance.ActivePlayerSkin].SetActive(true);
        m_PlayerRocket.GetComponent<SpriteRenderer>().enabled = false;
        m_RocketTrail.SetActive(false);
        // Hides the menu last recorded in GameEnties, which must not be null at this point.
        GameEnties._gameEnties._currentActiveMenu.SetActive(false);

    }

    public void OnRestart()
    {
        
        
        // A home click from the pause menu leaves the run's power-ups running; they end here, and
        // the values that they would put back are reset below.
        StopAllCoroutines();
        // The restarted run flies with the inspector's thrust, as the first run does.
        m_ThrustMultiplier = m_StartThrust;
        m_CoinsCollected = 0;
        m_CoinValue = 1;
        m_PlayerRocket.GetComponent<SpriteRenderer>().enabled = true;
        m_RocketTrail.SetActive(true);
        m_PlayerRocket.transform.position = m_StartPosition;
        m_PlayerRocket.transform.rotation = Quaternion.identity;
        // Thrust and physics stay off here. The countdown started by StartFlying turns them back
        // on.
        m_CanThrust = false;
        m_Rigidbody.isKinematic = true;

        m_CanTurn = false;
        m_Rigidbody.velocity = Vector3.zero;
        m_Rigidbody.angularVelocity = 0f;

        m_IsMagnetActive = false;
        m_IsShieldActive = false;
        m_IsSpeedBoostActive = false;
        m_IsInvincible = false;

        StartFlying();

    }

    #region PowerUps
    /// <summary>
    /// The flag, exposed as IsMagnetActive, stays on for m_PowerUpActiveTime. If a second magnet is
    /// picked up during that time, the flag and effect end when the first timer finishes.
    /// </summary>
    IEnumerator ActivateMagnet()
    {
        GameEnties._gameEnties._AudioPlayer.PlaySound(Sounds.MAGNETACTIVE_LOOP,true,1f,false);
        m_IsMagnetActive = true;
        m_MagnetFxObj.SetActive(true);
        yield return new WaitForSeconds(m_PowerUpActiveTime);
        GameEnties._gameEnties._AudioPlayer.StopSound(Sounds.MAGNETACTIVE_LOOP);
        m_IsMagnetActive = false;
        m_MagnetFxObj.SetActive(false);
    }

    IEnumerator ActivateShield()
    {
        GameEnties._gameEnties._AudioPlayer.PlaySound(Sounds.SHIELDACTIVE_LOOP, true, 1f, false);
        m_IsShieldActive = true;
        m_ShieldFxObj.SetActive(true);
        m_IsInvincible = true;
        yield return new WaitForSeconds(m_PowerUpActiveTime);
        GameEnties._gameEnties._AudioPlayer. StopSound(Sounds.SHIELDACTIVE_LOOP);
        // Invincibility stays on if a speed boost is still running, just as the boost's end step
        // keeps it for a running shield.
        m_IsInvincible = m_IsSpeedBoostActive;
        m_IsShieldActive = false;
        m_ShieldFxObj.SetActive(false);
    }

    /// <summary>
    /// Takes back at its end what it added to the thrust; a second boost picked up meanwhile adds
    /// nothing, and ends with the first.
    /// </summary>
    IEnumerator ActivateSpeedBoost()
    {
        // Play Audio on loop
        GameEnties._gameEnties._AudioPlayer.PlaySound(Sounds.SPEEDBOOSTACTIVE_LOOP, true, 1f, false);
        float tempSpeed = m_ThrustMultiplier;
        m_ThrustMultiplier = m_ThrustBoostSpeed;
        m_IsSpeedBoostActive = true;
        m_SpeedBoostFxObj.SetActive(true);
        // Enable Invincibilty
        m_IsInvincible = true;
        yield return new WaitForSeconds(m_PowerUpActiveTime);
        // A shield still running keeps the rocket invincible.
        m_IsInvincible = m_IsShieldActive;
        // Stop the audio
        GameEnties._gameEnties._AudioPlayer.StopSound(Sounds.SPEEDBOOSTACTIVE_LOOP);
        // Example: a thrust of 5 with a boost of 375 gives 375 during the boost, then 375 - (375 -
        // 5) = 5 after it.
        m_ThrustMultiplier -= m_ThrustBoostSpeed - tempSpeed;
        m_IsSpeedBoostActive = false;
        m_SpeedBoostFxObj.SetActive(false);

    }

    /// <summary>
    /// Gems add m_RedGemBonus coins, whatever coin multiplier is active.
    /// </summary>
    private void CollectGem()
    {
        
        CheckAndPlayAudioOneShot(Sounds.GEMPICKUP);
        // Example: 7 coins plus a bonus of 10 gives 17, even while a x3 multiplier is active.
        m_CoinsCollected += m_RedGemBonus;
        _onCoinCollected(m_CoinsCollected);
        Debug.Log("Added " + m_RedGemBonus + " coins as bonus for collecting gem");
    }

    void CheckAndPlayAudioOneShot(Sounds sound)
    {
        // Any copy of the sound that is already playing is stopped first, so each pickup stops the
        // running copy before playing the sound again.
        if(GameEnties._gameEnties._AudioPlayer.IsplayingSound(sound))
        {
            GameEnties._gameEnties._AudioPlayer.StopSound(sound);
        }

        GameEnties._gameEnties._AudioPlayer.PlaySound(sound, false, 1f, true);
    }

    void CollectCoins()
    {
        CheckAndPlayAudioOneShot(Sounds.COINPICKUP);
        // Adds the current coin value, so a coin taken during a x2 multiplier adds 3.
        m_CoinsCollected += m_CoinValue;
        _onCoinCollected(m_CoinsCollected);
    }


    /// <summary>
    /// Adds to the coin value rather than multiplying: a 1 coin value becomes 3 with x2 and 4 with
    /// x3, then takes the same back after the timeout.
    /// </summary>
    IEnumerator CoinMultiplier(int timesToMultiply)
    {
        CheckAndPlayAudioOneShot(Sounds.COINMULTIPLIER);
        // Overlapping multipliers stack: x2 then x3 gives 1 + 2 + 3 = 6 per coin until both end,
        // and each one takes back only its own amount.
        m_CoinValue += timesToMultiply;
        yield return new WaitForSeconds(m_PowerUpActiveTime);
        m_CoinValue -= timesToMultiply;
    }

    #endregion

    public void ChangeTheplayerColor(PlayerSkin evalue)
    {
        // The sprite list is indexed by the skin's enum value, the same way Explosions is.
        GetComponent<SpriteRenderer>().sprite = _PlayerColors[(int)evalue];
    }
}

/// <summary>
/// Its integer values index _PlayerColors and Explosions, so a new skin must be appended with
/// entries in both lists in the same order.
/// </summary>
[System.Serializable]
public enum PlayerSkin
{
    GREEN,
    YELLOW,
    RED
}
