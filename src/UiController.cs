using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UiController : MonoBehaviour
{
    public GameObject MainMenu;
    // Start is called before the first frame update
    void Start()
    {
        MainMenu.SetActive(true);
    }
}
