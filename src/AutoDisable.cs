/*
 * When enabled, starts the player flying and loops the game music. On the first enable only, it
 * shows objectToDisplay for DelayTime real seconds, which ignore Time.timeScale.
 */
using UnityEngine;
using System.Collections;

public class AutoDisable : MonoBehaviour
{
    public int counter = 0;
    public float DelayTime;
    public GameObject objectToDisplay;

    public bool IsComingFromPauseMenu = false;

    void OnEnable()
    {
        if (!IsComingFromPauseMenu)
        {
            StartCoroutine(EnableDisableObjectAfterDelay());
        }

        // IsComingFromPauseMenu skips a single enable, then resets.
        IsComingFromPauseMenu = false;
    }

    IEnumerator EnableDisableObjectAfterDelay()
    {
        // counter rises only once, so later enables skip the display.
        if (counter == 0)
        {
            counter++;
            objectToDisplay.SetActive(true);
            yield return new WaitForSecondsRealtime(DelayTime);
            objectToDisplay.SetActive(false);
            PlayerController.instance.StartFlying();
            GameEnties._gameEnties._AudioPlayer.PlaySound(Sounds.GAME_MUSIC,true,1.0f);
        }
        else
        {
            PlayerController.instance.StartFlying();
            GameEnties._gameEnties._AudioPlayer.PlaySound(Sounds.GAME_MUSIC, true, 1.0f);
        }
    }
}
