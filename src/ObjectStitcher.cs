/*
 * Keeps three background segments stacked along the camera's climb. When the camera nears the
 * current segment, the one behind is exchanged for a random level from the sibling LevelSwapper,
 * placed above the next segment, and the three references rotate. OnRestart restores the original
 * three where Start found them and refills the pool.
 */
using System.Collections.Generic;
using UnityEngine;
public class ObjectStitcher : MonoBehaviour
{
    [SerializeField]
    GameObject m_Curr, m_Prev, m_Next;
    [SerializeField]
    GameObject m_Curr_initial, m_Prev_initial, m_Next_initial;
    [SerializeField]
    List<GameObject> m_Gap;
    [SerializeField]
    private Vector3 m_PositionOffset = new Vector3(0, 5, 0);
    [SerializeField]
    private Vector3 m_Curr_initialPos, m_Prev_initialPos, m_Next_initialPos;
    [SerializeField]
    private float m_SwapDistance;
    private float m_SwapOffset;             // To Determine the offset for segment swap  
    private Vector3 m_NormalizedCamPosition;
    public float m_Distance;
    private float m_DistanceTravvelled;
    private Vector3 m_StartPosition;
    LevelSwapper m_LevelSwapper;
    int m_SwapCounter;
    // Use this for initialization
    void Start()
    {
        m_LevelSwapper = GetComponent<LevelSwapper>();
        m_Curr_initialPos = m_Curr.transform.position;
        m_Next_initialPos = m_Next.transform.position;
        m_Prev_initialPos = m_Prev.transform.position;
        // Segments are assumed to share this height, so with a height of 20 each new segment lands
        // 20 units above the next one.
        m_SwapOffset = m_Next.GetComponent<SpriteRenderer>().bounds.size.y;
        m_DistanceTravvelled = 0;
        m_StartPosition = Camera.main.transform.position;
        m_SwapCounter = 0;
    }
    // Update is called once per frame
    void Update()
    {
        m_NormalizedCamPosition = Camera.main.transform.position;
        m_NormalizedCamPosition.x = 0;
        m_NormalizedCamPosition.z = 0;
        // Only the camera's x and z are zeroed; the segment's own x and z still count, and the
        // offset moves the trigger point up the segment.
        m_Distance = Vector3.Distance(m_NormalizedCamPosition, m_Curr.transform.position + m_PositionOffset);  // Calculate Distance from object segments
        // Camera vector is Normalized for calculation
        m_DistanceTravvelled = Vector3.Distance(m_StartPosition, Camera.main.transform.position);
        if (m_Distance <= m_SwapDistance)                       //If distance from middle segment is less than the swapping distance we swap the object
        {
            SwapObject();
            m_SwapCounter++;
            // SwapObject also increments the counter, so it rises by two per swap and wraps to 0
            // at one less than the gap count.
            if(m_SwapCounter>=m_Gap.Count-1)
            {
                m_SwapCounter = 0;
            }
        }
    }
    public void SwapObject()                                    // Swaps the object
    {
        m_SwapCounter++;
        float levelSpawnDistance = 0.0f;
        if(m_DistanceTravvelled>100)
        {
            levelSpawnDistance = 100;
        }
        // The old previous segment fills the pool slot the new level came from, so objects cycle
        // between play and pool.
        m_Prev=m_LevelSwapper.GetLevel(m_DistanceTravvelled,levelSpawnDistance, m_Prev);
        m_Prev.transform.position = m_Next.transform.position + new Vector3(0, m_SwapOffset, 0);     // Changes  previous game object to next+Offset
        GameObject oldCurr = m_Curr;       // To swap the objects
        m_Curr = m_Next;
        m_Next = m_Prev;
        m_Prev = oldCurr;
    }
    public void OnRestart()
    {
        // The initial positions are captured in Start, so this needs Start to have run.
        m_Curr = m_Curr_initial;
        m_Prev = m_Prev_initial;
        m_Next = m_Next_initial;
        m_Curr.transform.position = m_Curr_initialPos;
        m_Next.transform.position = m_Next_initialPos;
        m_Prev.transform.position = m_Prev_initialPos;
        m_Curr.SetActive(true);
        m_Next.SetActive(true);
        m_Prev.SetActive(true);
        GetComponent<LevelSwapper>().ResetLevels();
    }
}
