/*
 * Switches panels, pauses all audio and stops game time. Timed power-ups freeze along with it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PauseButton : ButtonClick
{
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);

        GameEnties._gameEnties._AudioPlayer.PauseAllsounds();
        Time.timeScale = 0;
    }
}
