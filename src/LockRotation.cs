/*
 * Reapplies the Awake rotation every LateUpdate, so other rotation never shows.
 */
using UnityEngine;
public class LockRotation : MonoBehaviour
{
    Quaternion m_InitialRotation;
    void Awake()
    {
        m_InitialRotation = transform.rotation;
    }
    void LateUpdate()
    {
        transform.rotation = m_InitialRotation;
    }
}
