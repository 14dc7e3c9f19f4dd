/*
 * A resume button. It sets the target's AutoDisable flag before the base call activates the
 * target, then resumes audio and game time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Resume : ButtonClick
{
    public override void OnPointerClick(PointerEventData eventData)
    {
        m_OnClickGameObject.GetComponent<AutoDisable>().IsComingFromPauseMenu = true;
        base.OnPointerClick(eventData);

        GameEnties._gameEnties._AudioPlayer.PLayAllSounds();
        Time.timeScale = 1f;
    }
}
