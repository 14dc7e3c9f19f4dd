/*
 * A menu button whose click hides one panel, shows another, records the shown one as the current
 * menu in the shared GameEnties state and plays the button sound. Subclasses run this base
 * behaviour and add their own effect after it, except Resume, which prepares the target first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonClick : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    protected GameObject m_OnClickGameObject;
    [SerializeField]
    protected GameObject m_ParentObject;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Without m_ParentObject, the panel that gets hidden is the button's direct parent, so the
    /// button must sit under one. The current menu is overwritten even when m_OnClickGameObject is
    /// unset, which leaves it null. PlayerController.ExplodeOnContact later hides whatever this
    /// records.
    /// </summary>
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if(m_ParentObject)
        {
            m_ParentObject.SetActive(false);
        }
        else
        {
            this.gameObject.transform.parent.gameObject.SetActive(false);
        }

        if (m_OnClickGameObject)
        {
            m_OnClickGameObject.SetActive(true);
        }
        GameEnties._gameEnties._currentActiveMenu = m_OnClickGameObject;
        GameEnties._gameEnties._AudioPlayer.PlaySound(Sounds.BUTTON01,false, 1f, false);
    }
}
