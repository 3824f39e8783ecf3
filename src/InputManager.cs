/*
 * Static input layer: axes come from Unity's Input or from ETCInput depending on
 * CurrentInputSource, and jump and attack merge a keyboard button with the on-screen HUD buttons.
 */
using UnityEngine;

public class InputManager  {
    public static bool lastTimeJumpButtonDown = false;
    public static InputSource CurrentInputSource = InputSource.EJStick;

    public enum InputSource {
        Default,
        EJStick,
    }

    public static float GetAxis(string axisName) {
        switch (CurrentInputSource) {
            case InputSource.Default:
                return Input.GetAxis(axisName);
            case InputSource.EJStick:
                return ETCInput.GetAxis(axisName);
            default:
                return Input.GetAxis(axisName);

        }
    }

    public static bool IsJumpButtonDown() {
        if (Input.GetButtonDown("Jump"))
            return true;
        // The HUD path reports a press only while lastTimeJumpButtonDown is false and then sets
        // it, so later HUD presses read as not-down until that flag is set back to false.
        if (!lastTimeJumpButtonDown && GameHUDControl.Instance.IsJumpButtonDown) {
            lastTimeJumpButtonDown = true;
            return true;
        }
        return false;
    }

    public static bool IsJumpButtonPressed() {
        if (Input.GetButton("Jump")) {
            return true;
        }
        return GameHUDControl.Instance.IsJumpButtonDown;
    }

    public static bool IsAttackButtonDown() {
        if (Input.GetKeyDown(KeyCode.K))
            return true;
        if (GameHUDControl.Instance.IsAttackButtonDown)
            return true;
        return false;
    }

    public static float GetVertical() {
        return 0;
    }

}
