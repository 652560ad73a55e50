/*
 * Relays the four direction controls: controllers such as GamepadController call the Call methods,
 * which raise the matching pressed or released events that the player's Boat subscribes to. Press
 * calls are dropped while GameManager is paused, and so is the down release; the left, right and
 * up releases are passed on even during a pause. A single static instance is published in Awake
 * and kept across scene loads, so subscribers must remove their handlers when they go away.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{

    #region events

    public event System.Action MoveLeftPressedEvent;

    public event System.Action MoveLeftReleasedEvent;

    public event System.Action MoveRightPressedEvent;

    public event System.Action MoveRightReleasedEvent;

    public event System.Action MoveUpPressedEvent;

    public event System.Action MoveUpReleasedEvent;

    public event System.Action MoveDownPressedEvent;

    public event System.Action MoveDownReleasedEvent;

    /// <summary>
    /// The null check skips raising the event when no handler is subscribed.
    /// </summary>
    public void MoveLeftPressCall()
    {
        if (GameManager.Instance.pause)
        {
            return;
        }
        if (MoveLeftPressedEvent != null)
        {
            MoveLeftPressedEvent.Invoke();
        }
    }

    public void MoveLeftReleaseCall()
    {
        if (MoveLeftReleasedEvent != null)
        {
            MoveLeftReleasedEvent.Invoke();
        }
    }

    public void MoveRightPressCall()
    {
        if (GameManager.Instance.pause)
        {
            return;
        }
        if (MoveRightPressedEvent != null)
        {
            MoveRightPressedEvent.Invoke();
        }
    }

    public void MoveRightReleaseCall()
    {
        if (MoveRightReleasedEvent != null)
        {
            MoveRightReleasedEvent.Invoke();
        }
    }

    public void MoveUpPressCall()
    {
        if (GameManager.Instance.pause)
        {
            return;
        }
        if (MoveUpPressedEvent != null)
        {
            MoveUpPressedEvent.Invoke();
        }
    }

    public void MoveUpReleaseCall()
    {
        if (MoveUpReleasedEvent != null)
        {
            MoveUpReleasedEvent.Invoke();
        }
    }

    public void MoveDownPressCall()
    {
        if (GameManager.Instance.pause)
        {
            return;
        }
        if (MoveDownPressedEvent != null)
        {
            MoveDownPressedEvent.Invoke();
        }
    }

    /// <summary>
    /// Unlike the other release calls, this one is blocked during a pause, so a down release made
    /// while paused never reaches the boat.
    /// </summary>
    public void MoveDownReleaseCall()
    {
        if (GameManager.Instance.pause)
        {
            return;
        }
        if (MoveDownReleasedEvent != null)
        {
            MoveDownReleasedEvent.Invoke();
        }
    }
    #endregion

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #region Singleton

    private static InputManager Singleton = null;

    public static InputManager Instance
    {
        get
        {
            return Singleton;
        }
    }

    /// <summary>
    /// Each Awake replaces the stored instance, and DontDestroyOnLoad keeps this object alive
    /// across scene changes.
    /// </summary>
    void Awake()
    {
        Singleton = this;
        DontDestroyOnLoad(gameObject);
    }

    #endregion
}
