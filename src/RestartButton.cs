/*
 * Restarts a run. It stops all sounds, resets the player and the level stitcher, starts audio
 * again with the game music, and sets time back to 1, which StopRocket left at 0 and which the
 * countdown needs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RestartButton : ButtonClick
{
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        GameEnties._gameEnties._AudioPlayer.StopAllsounds();
        GameEnties._gameEnties._playerController.OnRestart();
        GameEnties._gameEnties._objectStitcher.OnRestart();
        GameEnties._gameEnties._AudioPlayer.PLayAllSounds();
        GameEnties._gameEnties._AudioPlayer.PlaySound(Sounds.GAME_MUSIC, true,1f,false);
        Time.timeScale = 1f;
    }


}
