/*
 * Shows the description of the selected power in a label. refreshText must be called after power
 * changes.
 */
using UnityEngine;

public class InfoPanelScript : MonoBehaviour {

    public dfLabel infoTextBox;

    public int power;

	void Start () {	
	}
	
	void Update () {	
	}

    public void refreshText() {

        if(power == 0) {

            // Zero clears the label; a value above 6 or below 0 leaves the previous text in place.
            infoTextBox.Text = string.Empty;

        } else if(power == 1) {

            infoTextBox.Text = "The boost power gives the player some velocity, this helps the player keep on going further and helps keep away from enemies.";

        } else if(power == 2) {

            infoTextBox.Text = "Gives the player 50 health.";

        } else if(power == 3) {

            infoTextBox.Text = "Gives the player the ability to shoot a fireball, on impact it will cause an explosion damaging enemies around it.";

        } else if (power == 4) {

            infoTextBox.Text = "Gives the player a shield stopping enemies from hitting the player until the shield health reaches 0. On pressing, the shield can be deployed by touching the direction you want it to face.";

        } else if (power == 5) {

            infoTextBox.Text = "Drops a layer of electricity, damaging any enemy who goes through it.";

        } else if (power == 6) {

            infoTextBox.Text = "Shoots a ray which goes through multiple enemies.";

        }

    }

}
