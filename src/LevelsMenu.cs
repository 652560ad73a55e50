/*
 * Runs the level and boat selection screen from the state in the GameManager singleton. On start
 * it shows the money and prices, locks boats the player cannot afford, marks bought ones, and
 * shows each level's revenue and a star for won levels. Boat buttons call SelectBoat, which buys
 * an unbought boat and then shows and stores it as the selected boat. Level buttons pass a scene
 * name to GameManager.LoadLevel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelsMenu : MonoBehaviour {
    public Text money_txt;
    public Image selected_boat_img;
    public Sprite[] boat_sprites;
    public Text selected_boat_speed;
    public Text selected_boat_accelerate;
    public Text selected_boat_handling;
    /// <summary>
    /// Costs, buttons, button texts, boat_sprites and GameManager's purchased_boats and stat arrays
    /// are all read with the same boat index, so they must stay in the same order and cover every
    /// boat that has a button.
    /// </summary>
    public int[] boats_costs = new int[7];
    public List<Button> boats_btns = new List<Button>();
    public List<Text> btns_txt = new List<Text>();
    public List<Text> lvls_revenues_txt = new List<Text>();
    public List<Image> lvls_stars_imgs = new List<Image>();

    void Start() {
        MusicManager.Instance.PlayTrack("delay");
        money_txt.text = "Money: " + GameManager.Instance.money;
        for(int i = 0; i<btns_txt.Count; i++) {
            btns_txt[i].text = "$" + boats_costs[i];
        }
        // A bought boat stays clickable even when its price is above the current money; with cost
        // 500 and 300 money, the button is disabled only if that boat is not purchased yet.
        for (int i = 0; i < boats_btns.Count; i++) {
            if(boats_costs[i] > GameManager.Instance.money) {
                boats_btns[i].interactable = false;
            }
            if(GameManager.Instance.purchased_boats[i]) {
                boats_btns[i].interactable = true;
                btns_txt[i].text = "Purchased";
            }
        }
        SelectBoat(GameManager.Instance.selected_boat);
        for (int i = 0; i < lvls_revenues_txt.Count; i++) {
            lvls_revenues_txt[i].text = "rev: "+ GameManager.Instance.levels_revenues[i];
            lvls_stars_imgs[i].enabled = GameManager.Instance.winned_levels[i];
        }
    }

    void Update() {
    }

    public void SelectBoat(int indx) {
        // purchase boat
        if(GameManager.Instance.purchased_boats[indx] == false) {
            // The cost is deducted and the purchase saved before the boat is shown, and the button
            // states are recomputed because the lower balance may put other boats out of reach.
            GameManager.Instance.money -= boats_costs[indx];
            GameManager.Instance.purchased_boats[indx] = true;
            money_txt.text = "Money: " + GameManager.Instance.money;
            GameManager.Instance.SaveGame();
            for (int i = 0; i < boats_btns.Count; i++) {
                if (boats_costs[i] > GameManager.Instance.money) {
                    boats_btns[i].interactable = false;
                }
                if (GameManager.Instance.purchased_boats[i]) {
                    boats_btns[i].interactable = true;
                    btns_txt[i].text = "Purchased";
                }
            }
        }
        selected_boat_speed.text ="" + GameManager.Instance.boats_speeds[indx];
        selected_boat_accelerate.text = "" + GameManager.Instance.boats_accelerates[indx];
        selected_boat_handling.text = "" + GameManager.Instance.boats_handlings[indx];
        selected_boat_img.sprite = boat_sprites[indx];
        GameManager.Instance.selected_boat = indx;
    }

    public void LoadLevel(string lvl) {
        GameManager.Instance.LoadLevel(lvl);
        FXManager.Instance.PlaySound("click");
    }
    public void Back() {
        GameManager.Instance.LoadLevel("main_menu");
    }
}
