using UnityEngine;

/// <summary>
/// One weapon entry in the menu: shows an unlock button with the cost while locked, and a
/// set-as-current button once unlocked.
/// </summary>
public class WeaponCont : MonoBehaviour {

	public PlayerStats playerMain;

	public int weapon; // tells us the weapon number, for example power 1 is boost powerup.

	//Main button/ I mean power slot number or container.
	public dfButton currentButton;

	//each button can get opened have its own unlock panel/window
	public dfPanel unlockPanel;
	public dfLabel unlockPanelText; // changes its content depending on the power number
	public dfButton unlockButton;
	public dfButton setButton;
	
	public WeaponUnlockPanel unlockScript; //for unlocking, applies changes with unlocked bool and subs gold, destroys unlock panel upon unlocking

	//cost label for containers
	public dfLabel costLabel;

	// Use this for initialization
	void Start () {
	


	}//end of start function
	
	// Update is called once per frame
	void Update () {


		// weapon indexes unlockedWeapons and weaponCosts, so it must be 1..weaponsAmount.
		if (!playerMain.unlockedWeapons[weapon]) //if the power is not unlocked yet
		{
			setButton.IsVisible = false;
			unlockButton.IsVisible = true; //unlock button visible
			costLabel.IsVisible = true;

			//replace cost button with cost given to the power in array
			costLabel.Text = playerMain.weaponCosts[weapon].ToString();
			
		}
		else
		{
			setButton.IsVisible = true;
			unlockButton.IsVisible = false; //cost label invisible
			costLabel.IsVisible = false;
		}

		// Runs every frame, so the "(Current)" tag follows SetAsCurrent without any other refresh.
		Refresh();

	}//end of function

	//refreshes whenever a power is applied
	public void Refresh()
	{

		if (weapon == 0) // empty
		{
			currentButton.Text = string.Empty;
		}
		else if (weapon == 1)
		{
			currentButton.Text = "Pistol";
		}
		else if (weapon == 2)
		{
			currentButton.Text = "Uzi" + string.Empty;
		}
		else if (weapon == 3)
		{
			currentButton.Text = "Shotgun";
		}
	
		// The current weapon comes from the save, not from a field. A missing key reads as 0,
		// which matches no container.
		if (Load.LoadInt("currentWeapon") == weapon)
		{
			currentButton.Text += " (Current)";
		}
	}

	//open unlock panel on unlock button click
	public void unlockPanelMethod()
	{
		unlockPanel.IsVisible = true;
		
		//set text
		unlockPanelText.Text = "Are you sure you want to unlock the " + currentButton.Text + " , it will cost " + playerMain.weaponCosts[weapon].ToString() + ".";

		//set script power updater value to unlock
		unlockScript.currentWeaponUnlock = weapon;

	}

	public void SetAsCurrent()
	{
		// Only saved here. The choice takes effect when the saved value is next read.
		Save.SaveInt("currentWeapon", weapon);
	}


	
} //end of class
