/*
 * Polls the Horizontal and Vertical input axes every frame and forwards them to InputManager as
 * press or release calls, using 0.2 as a dead zone.
 */
using UnityEngine;

public class GamepadController : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {

        #region GamepadInput

        // Below −0.2 steers left, above 0.2 steers right, and inside the dead zone both directions
        // are released, so press calls repeat every frame while held. A value of exactly ±0.2
        // matches no branch and sends nothing.
        if (Input.GetAxis("Horizontal") < -0.2f)
        {
            InputManager.Instance.MoveLeftPressCall();
        }
        else if (Input.GetAxis("Horizontal") > 0.2f)
        {
            InputManager.Instance.MoveRightPressCall();
        }
        else if (Input.GetAxis("Horizontal") > -0.2f && Input.GetAxis("Horizontal") < 0.2f)
        {
            InputManager.Instance.MoveLeftReleaseCall();
            InputManager.Instance.MoveRightReleaseCall();
        }

        // Positive vertical is throttle and negative is reverse.
        if (Input.GetAxis("Vertical") > 0.2f)
        {
            InputManager.Instance.MoveUpPressCall();
        }
        else if (Input.GetAxis("Vertical") < -0.2f)
        {
            InputManager.Instance.MoveDownPressCall();
        }
        else if (Input.GetAxis("Vertical") > -0.2f && Input.GetAxis("Vertical") < 0.2f)
        {
            InputManager.Instance.MoveUpReleaseCall();
            InputManager.Instance.MoveDownReleaseCall();
        }

        #endregion
    }
}
