/*
 * After base click handling, resets the player and level segments and stops all sounds through the
 * GameEnties hub.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HomeButton : ButtonClick
{
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        GameEnties._gameEnties._playerController.OnRestart();
        GameEnties._gameEnties._objectStitcher.OnRestart();
        GameEnties._gameEnties._AudioPlayer.StopAllsounds();
    }
}
