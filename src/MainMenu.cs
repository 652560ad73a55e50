/*
 * Handles the main menu buttons: the start button loads the levels menu, and there are also sound
 * toggling, quit and a credits panel. Awake creates the manager prefab when no GameManager exists
 * yet, so this menu also works as the first scene loaded.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
    public GameObject manager_pref;
    public GameObject credits_panel;

    void Awake() {
        if(GameManager.Instance == null) {
            Instantiate(manager_pref);
        }
    }
    void Start() {
        MusicManager.Instance.PlayTrack("delay");
    }

    public void StartGame() {
        GameManager.Instance.LoadLevel("levels_menu");
        FXManager.Instance.PlaySound("click");
    }

    public void Sound() {
        GameManager.Instance.SwitchSound();
    }

    public void Exit() {
        Application.Quit();
    }

    public void ShowCredits() {
        credits_panel.SetActive(true);
        FXManager.Instance.PlaySound("click");
    }
    public void HideCredits() {
        credits_panel.SetActive(false);
        FXManager.Instance.PlaySound("click");
    }
}
