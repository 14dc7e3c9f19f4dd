using UnityEngine;

public class RaycastEmitter : MonoBehaviour
{
    /// <summary>
    /// Delegate and field are not invoked by this class.
    /// </summary>
    public delegate void OnRayEmitted(RaycastHit raycastHit);
    private OnRayEmitted _OnRayEmitted;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButton(0))
        {

        }
    }
}
