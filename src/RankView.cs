/*
 * Colours four rank indicator images with the colour of the boat holding each place, taking the
 * live order from LevelData.positions and the finishing order from LevelData.arrived_boats.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankView : MonoBehaviour {
    public Image rank1_img;
    public Image rank2_img;
    public Image rank3_img;
    public Image rank4_img;
    /// <summary>
    /// Each BoatsColors value maps to an RGB colour given in 0–255 units and divided by 255 into
    /// Unity's 0–1 range; a boat whose clr has no entry here makes the lookup throw
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<LevelData.BoatsColors, Color> colors = new Dictionary<LevelData.BoatsColors, Color> {
            { LevelData.BoatsColors.Red, new Color(224f/255f, 59f/255f, 64f/255f) },
            { LevelData.BoatsColors.Blue, new Color(66f/255f, 144f/255f, 179f/255f) },
            { LevelData.BoatsColors.Green, new Color(101f/255f, 223f/255f, 175f/255f) },
            { LevelData.BoatsColors.Yellow, new Color(228f/255f, 210f/255f, 15f/255f) },
        };

	void Start () {
		
	}

    /// <summary>
    /// The first arrived_boats.Count places come from arrived_boats in finishing order, and the
    /// rest come from positions at the same index, so positions must hold four boats. With two
    /// boats arrived, places 1 and 2 are the finishers and places 3 and 4 are positions[2] and
    /// positions[3]. A count above four matches no branch and leaves the images unchanged.
    /// </summary>
    public void RedrawRank() {
        // draw 4 position
        if(LevelData.Instance.arrived_boats.Count == 0) {
            rank1_img.color = colors[LevelData.Instance.positions[0].clr];
            rank2_img.color = colors[LevelData.Instance.positions[1].clr];
            rank3_img.color = colors[LevelData.Instance.positions[2].clr];
            rank4_img.color = colors[LevelData.Instance.positions[3].clr];
        } else if (LevelData.Instance.arrived_boats.Count == 1) {
            rank1_img.color = colors[LevelData.Instance.arrived_boats[0].clr];
            rank2_img.color = colors[LevelData.Instance.positions[1].clr];
            rank3_img.color = colors[LevelData.Instance.positions[2].clr];
            rank4_img.color = colors[LevelData.Instance.positions[3].clr];
        } else if (LevelData.Instance.arrived_boats.Count == 2) {
            rank1_img.color = colors[LevelData.Instance.arrived_boats[0].clr];
            rank2_img.color = colors[LevelData.Instance.arrived_boats[1].clr];
            rank3_img.color = colors[LevelData.Instance.positions[2].clr];
            rank4_img.color = colors[LevelData.Instance.positions[3].clr];
        } else if (LevelData.Instance.arrived_boats.Count == 3) {
            rank1_img.color = colors[LevelData.Instance.arrived_boats[0].clr];
            rank2_img.color = colors[LevelData.Instance.arrived_boats[1].clr];
            rank3_img.color = colors[LevelData.Instance.arrived_boats[2].clr];
            rank4_img.color = colors[LevelData.Instance.positions[3].clr];
        } else if (LevelData.Instance.arrived_boats.Count == 4) {
            rank1_img.color = colors[LevelData.Instance.arrived_boats[0].clr];
            rank2_img.color = colors[LevelData.Instance.arrived_boats[1].clr];
            rank3_img.color = colors[LevelData.Instance.arrived_boats[2].clr];
            rank4_img.color = colors[LevelData.Instance.arrived_boats[3].clr];
        }
        
    }
}
