/*
 * A menu button that switches panels as the base does, then opens the Social leaderboard UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LeaderBoardButton : ButtonClick
{
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        // Code for showing leaderboard
        AvGameServices.ShowLeaderBoard();
    }
}
