/*
 * A start button that holds game time at zero while it is enabled. On a click, it applies any
 * parsable thrust, rotation speed and angular drag typed into its three input fields to the
 * player, then lets time run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayButton : ButtonClick
{
    public InputField Thrust, AngularVelocity, AngularDrag;

    private void OnEnable()
    {
        Time.timeScale = 0;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        DebugValues();
        Time.timeScale = 1f;
    }

    void DebugValues()
    {
        float value;
        // Text that doesn't parse leaves that setting unchanged. Parsing follows the current
        // culture's number format.
        if (float.TryParse(Thrust.text, out value))
        {
            GameEnties._gameEnties._playerController.ThrustMultiplier = value;
        }

        if (float.TryParse(AngularVelocity.text, out value))
        {
            GameEnties._gameEnties._playerController.AngularVelocity = value;
        }

        if (float.TryParse(AngularDrag.text, out value))
        {
            GameEnties._gameEnties._playerController.AngularDrag = value;
        }
    }
}
