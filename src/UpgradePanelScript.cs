using UnityEngine;

/// <summary>
/// One of three level-up choices. upgradeNumber 0..11 indexes
/// PlayerScript.amountOfUpgradesPerUpgrade.
/// </summary>
public class UpgradePanelScript : MonoBehaviour {

	//each panel looks up at specific upgrade by using a number. this numbers refers to the upgrades index in player's level up calc script.
	//Upgrade0 == More health, Upgrade1 == more mana, Upgrade2 == Drone, Upgrade3 == Gun Damage etc. Everything is based on the playerscript upgrade method.
	public int upgradeNumber;
	
	
	public dfLabel upgradeTextLabel;
	
	public PlayerScript playerScript;  // assigned from playerscript itself, since every panel is set in playerscript
	public ShootScript shootScript;

	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {}//end of function

	//called from level up screen. refreshes text in upgrade panels.
	public void refreshPanelContents()
	{
		
		// The wording must match what applyUpgrade does for the same number.
		if (upgradeNumber == 0) //more health
		{
			// The heal is capped at the new maximum in applyUpgrade.
			upgradeTextLabel.Text = "Increases the your max health by 10, and heals you by 50.";
		}
		else if (upgradeNumber == 1) // more mana
		{
			// applyUpgrade adds 50 mana, not 30, before capping at the maximum.
			upgradeTextLabel.Text = "Increases the your max mana by 10, and recovers it by 30.";
		}
		else if (upgradeNumber == 2) // drone
		{
			upgradeTextLabel.Text = "Spawns a drone which will shoot at enemies.";
		}
		else if (upgradeNumber == 3) // gun damage
		{
			upgradeTextLabel.Text = "Increases the damage of your gun and drones.";
		}
		else if (upgradeNumber == 4) // Mana Regen
		{
			upgradeTextLabel.Text = "Improve mana regeneration.";
		}
		else if (upgradeNumber == 5) // Push ring
		{
			// Number 5 either turns the push ring on or shortens its timer, so the text depends on
			// the current state.
			if (!playerScript.pushRingActive)
			{
				upgradeTextLabel.Text = "Activates a push ring which pushes away enemies (and missles) at invervals.";
			}
			else
			{
				upgradeTextLabel.Text = "Decreases push ring interval.";
			}
		}
		else if (upgradeNumber == 6) // two drones
		{
			upgradeTextLabel.Text = "Spawns a drone which will shoot at enemies.";
		}
		else if (upgradeNumber == 7) // Crit chance
		{
			upgradeTextLabel.Text = "Increases the chance of getting a critical."; //player calculates random numbers from 1-100 for crit chance (with extra chances depending the amount of times this upgrade was selected)
		}
		else if (upgradeNumber == 8) // Slow chance
		{
			if (playerScript.slowChance > 0)
			{
				upgradeTextLabel.Text = "Increases the chance your shot temporarily slowing down your target.";
			}
			else
			{
				upgradeTextLabel.Text = "Your shots will occasionally slow down your target.";
			}
		}
		else if (upgradeNumber == 9) // Shoot missle chance
		{
			if (playerScript.missleChance > 0)
			{
				upgradeTextLabel.Text = "Increases the chance of shooting a guided missle at the your enemies.";
			}
			else
			{
				upgradeTextLabel.Text = "You occasionally shoot a guided missle at your enemies, instead of a bullet.";
			}
		}
		else if (upgradeNumber == 10) // Vampire chance
		{
			if (playerScript.vampireChance > 0)
			{
				upgradeTextLabel.Text = "Increases the chance of your bullet stealing health from an enemy.";
			}
			else
			{
				upgradeTextLabel.Text = "Your shots will occasionally steal health from your enemies.";
			}
		}
		else if (upgradeNumber == 11) // Push ring damage
		{
			upgradeTextLabel.Text = "Push ring damages any enemies it touches.";
		}
		
	} //end of refresh contents function

	//From buttoncontrol script, when panel button is clicked.
	public void applyUpgrade()
	{

		if (upgradeNumber == 0) // more health
		{
			playerScript.healthBar.MaxValue += 10;
			playerScript.health += 50;

			if (playerScript.health > playerScript.healthBar.MaxValue)
			{
				playerScript.health = (int)playerScript.healthBar.MaxValue;
			}

		}
		else if (upgradeNumber == 1) // more mana
		{
			playerScript.manaBar.MaxValue += 10;
			playerScript.mana += 50;

			if (playerScript.mana > playerScript.manaBar.MaxValue)
			{
				playerScript.mana = (int)playerScript.manaBar.MaxValue;
			}

			
			
		}
		else if (upgradeNumber == 2) // drone
		{

			// Numbers 2 and 6 both spawn one more drone. They are counted separately in the pick
			// table.
			SpawnUtility.Spawn(playerScript.playerDrone, playerScript.playerTorso.transform.position, Quaternion.identity);

		}
		else if (upgradeNumber == 3) // gun damage
		{
			playerScript.pistolBulletDamage += 4;
		}
		else if (upgradeNumber == 4) //mana regen
		{
			playerScript.manaIncrease += 3;
			playerScript.manaIncreaseDelay -= 0.1f;
		}
		else if (upgradeNumber == 5) // push ring
		{
			if (!playerScript.pushRingActive)
			{
				playerScript.pushRingActive = true;
				// The first push ring makes upgrade 11 pickable, since its pick count starts at 0.
				playerScript.amountOfUpgradesPerUpgrade[11] ++; // each push ring creation enables push ring damage upgrade
			}
			else
			{
				// Moves the next ring pulse 2 s sooner, and every pulse after it.
				playerScript.pushRingTrack -= 2f; // if push ring is already in the game, give option to track down the push ring.
				playerScript.pushRingDelay -= 2f;
			}
		}
		else if (upgradeNumber == 6) // drone
		{
			SpawnUtility.Spawn(playerScript.playerDrone, playerScript.playerTorso.transform.position, Quaternion.identity);
		}
		else if (upgradeNumber == 7) // crit chance
		{
			playerScript.critChance ++;
		}
		else if (upgradeNumber == 8) // slow chance
		{
			playerScript.slowChance ++;
		}
		else if (upgradeNumber == 9) // Shoot missle chance
		{
			playerScript.missleChance ++;
		}
		else if (upgradeNumber == 10) // vampire chance
		{
			playerScript.vampireChance ++;
		}
		else if (upgradeNumber == 11) // Push ring damage active
		{
			playerScript.pushRingDamageActive = true;
		}

		//unfreeze timescale
		Time.timeScale = 1;

		//adjust player's array selection. decreases the amount of present upgrade option.
		playerScript.amountOfUpgradesPerUpgrade[upgradeNumber] --;

		//disable panel, because time scale disabling does not disable gui
		playerScript.upgradePanel.IsEnabled = false;
		playerScript.upgradePanel.IsVisible = false;
	}

}
