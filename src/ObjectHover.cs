/*
 * Moves an enemy each frame according to its GameElements type. Birds slide left, rockets and
 * kites fly along their local up axis, spikes spin, and spikes and kites also sway sideways. Awake
 * needs an object tagged Player and a GameElements component here.
 */
using UnityEngine;

public class ObjectHover : MonoBehaviour
{
    Transform m_ThisTransform;
    Transform m_TargetTransform;
    GameElements m_GameElements;

    [SerializeField]
    private float m_RotationSpeed;
    [SerializeField]
    private float m_MoveSpeed;
    [SerializeField]
    private float m_ObjectsMinY = -2;
    [SerializeField]
    private float m_ObjectsMaxY = 1.6f;
    [SerializeField]
    private float m_SecondsForOneLength = 1.6f;
    void Awake()
    {
        m_ThisTransform = transform;
        m_TargetTransform = GameObject.FindGameObjectWithTag("Player").transform;
        m_GameElements = GetComponent<GameElements>();
    }
    void Move()
    {
        switch (m_GameElements.m_LevelElements)
        {
            case LevelElements.ENEMY_BIRD:
                m_ThisTransform.Translate((-Vector3.right * Time.deltaTime) * m_MoveSpeed);
                break;
            case LevelElements.ENEMY_SPIKE:
                m_ThisTransform.Rotate((Vector3.forward * Time.deltaTime) * m_RotationSpeed);
                DoHorizontalAnimation(m_ThisTransform);
                break;
            case LevelElements.ENEMY_ROCKET:
                // Translate uses local space by default, so the spawn tilt slants this path.
                m_ThisTransform.Translate((Vector3.up * Time.deltaTime) * m_MoveSpeed);
                break;
            case LevelElements.ENEMY_KITE:
                m_ThisTransform.Translate((Vector3.up * Time.deltaTime) * m_MoveSpeed);
                DoHorizontalAnimation(m_ThisTransform);
                break;
            default:
                break;
        }
    }
    private void DoVerticalAnimation(Transform obj)
    {
        Vector3 v1 = new Vector3(obj.position.x, m_ObjectsMinY, 2);      // start position
        Vector3 v2 = new Vector3(obj.position.x, m_ObjectsMaxY, 2);      // end position
        // smooth ping-pong between the start and end positions over time
        obj.position = Vector3.Lerp(v1, v2, Mathf.SmoothStep(0.0f, 1.0f, Mathf.PingPong(Time.time / m_SecondsForOneLength, 1.0f)));
    }
    /// <summary>
    /// PingPong over Time.time / 1.6 rises from 0 to 1 in 1.6 seconds and falls back in the next
    /// 1.6, with SmoothStep easing the ends. It uses global time, so all swaying objects move in
    /// step.
    /// </summary>
    private void DoHorizontalAnimation(Transform obj)
    {
        // The min and max Y fields serve as x limits here, and z is forced to 2. Because x is
        // overwritten every frame, only the y part of any translation lasts.
        Vector3 v1 = new Vector3(m_ObjectsMinY, obj.position.y, 2);      // start position
        Vector3 v2 = new Vector3(m_ObjectsMaxY, obj.position.y, 2);      // end position
        // smooth ping-pong between the start and end positions over time
        obj.position = Vector3.Lerp(v1, v2, Mathf.SmoothStep(0.0f, 1.0f, Mathf.PingPong(Time.time / m_SecondsForOneLength, 1.0f)));
    }
    void Update()
    {
        Move();
    }
}
