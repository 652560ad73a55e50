/*
 * Turns presses on an on-screen button into steering flags on the first boat in LevelData.boats;
 * each button instance has a BtnType that says which of the five controls it is.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScreenControls : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public enum BtnType : byte { LeftAcc, Left, Revers, Right, RightAcc }

    private Boat boat;
    public BtnType btn;

    void Start () {
        boat = LevelData.Instance.boats[0];
    }

    /// <summary>
    /// A press overwrites all four flags rather than combining them. LeftAcc and RightAcc mean
    /// forward plus a turn, Left and Right turn without moving forward, and Revers sets only _down.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) {
        switch (btn) {
            case BtnType.LeftAcc:
                boat._up = true;
                boat._left = true;
                boat._down = false;
                boat._right = false;
                break;
            case BtnType.Left:
                boat._up = false;
                boat._left = true;
                boat._down = false;
                boat._right = false;
                break;
            case BtnType.Revers:
                boat._up = false;
                boat._left = false;
                boat._down = true;
                boat._right = false;
                break;
            case BtnType.Right:
                boat._up = false;
                boat._left = false;
                boat._down = false;
                boat._right = true;
                break;
            case BtnType.RightAcc:
                boat._up = true;
                boat._left = false;
                boat._down = false;
                boat._right = true;
                break;
        }
    }
    /// <summary>
    /// Every button type resets to forward only when released, so the boat keeps accelerating with
    /// no turn once a button is let go, even while another button is still held.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData) {
        switch (btn) {
            case BtnType.LeftAcc:
                boat._up = true;
                boat._left = false;
                boat._down = false;
                boat._right = false;
                break;
            case BtnType.Left:
                boat._up = true;
                boat._left = false;
                boat._down = false;
                boat._right = false;
                break;
            case BtnType.Revers:
                boat._up = true;
                boat._left = false;
                boat._down = false;
                boat._right = false;
                break;
            case BtnType.Right:
                boat._up = true;
                boat._left = false;
                boat._down = false;
                boat._right = false;
                break;
            case BtnType.RightAcc:
                boat._up = true;
                boat._left = false;
                boat._down = false;
                boat._right = false;
                break;
        }
    }
}
