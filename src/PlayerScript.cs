using UnityEngine;

/// <summary>
/// In-game player state: stats, damage rolls, mana regeneration, push ring timing, and level-up
/// choices.
/// </summary>
public class PlayerScript : MonoBehaviour {
	
	public int kills;
	
	//amount of kills required to level up + upgrade amounts which will be extended per levelup. 
	public int killsAmount; 
	
	public int health = 100; //player's health
	public int mana = 100; //player's mana
	
	public int currentWeapon = 1;
	
	public int manaIncrease = 7; //mana regeneration amount
	public float manaIncreaseDelay = 1.2f; // time delay between each regeneration, decreases through level upgrades
	public float manaIncreaseTimeTrack; //needed to adjust mana regeneration delay.
	
	public int pistolBulletDamage = 20; // damage of a weapon.
	
	public int fireballDamage = 60; //from powers
	public int electricLayerDamage = 70;
	public int missleDamage = 45;
	public int rayDamage = 50;
	
	public int critChance = 1; //crit chance
	
	public int slowChance; // makes a bullet slow down the target
	public int missleChance; // makes a bullet shoot a missle
	public int vampireChance; // makes a bullet steal health
	
	
	public Thinksquirrel.Utilities.CameraShake camShake;
	
	
	public Rigidbody2D playerTorso; //used for snap to tail rotation checking
	
	public ShootScript shootScript; //needed for getting real time values of weapons
	
	//drone
	public Transform playerDrone; 
	public float maxDroneTime; // not used yet, this will limit each drone to spawn only x amount of times.
	
	//player bars
	public dfProgressBar healthBar;
	public dfProgressBar manaBar;
	
	//upgrade panel variables
	public int[] amountOfUpgradesPerUpgrade; //each array position has a number. number shows us how many times we can add this upgrade to the panels. for example array position 3 has number "4" assigned,
	//that means when assigning upgrade to the panels, we can assign index 3 (gun upgrade) only four more times. Once its at 0, the script will search for another upgrade number.
	public dfPanel upgradePanel;
	//each panel script will be in the fields below
	public UpgradePanelScript[] panels = new UpgradePanelScript[3];
	
	private int killsNumberUpgrade = 2; //modifies with each levelup. amount of kill count required to level up. kills are added in other scripts.
	private int level = 1; //player's level
	private float updateDelay;
	
	//labels
	public dfProgressBar levelBrogressBar;
	public dfLabel levelLabel;
	
	public int ringDamage = 30;
	public Transform pushRing;
	public PushRingScript pushRingScript;
	public float pushRingTrack;
	public float pushRingDelay = 10f; // time between ring pulses, decreases through level upgrades
	public bool pushRingActive;
	public bool pushRingDamageActive;

	// Use this for initialization
	void Start () {
		
		
		// Picks left for each upgrade number. A value of 0 or less is never offered: -1 turns off
		// mana (1), and 0 keeps ring damage (11) off until the push ring is taken.
		amountOfUpgradesPerUpgrade = new int[12] {4, -1, 2, 3, 4, 3, 5, 2, 2, 2, 2, 0}; // assign how many upgrade options will there be
		
	}
	
	//using FixedUpdate because its more stable. Counts amount of frames per second, which is better as each mobile device has different processors, so the game runs smoother in FixedUpdate.
	void FixedUpdate()
	{
		//Do mana regeneration
		if (mana < manaBar.MaxValue) //if current mana is less than the mana set up in progress bar's max value
		{
						
			// Regeneration stops at the bar maximum.
			if (manaIncreaseTimeTrack < Time.time)
			{
				mana += manaIncrease; //add mana
				if (mana > manaBar.MaxValue)
				{
					mana = (int)manaBar.MaxValue;
				}
				manaIncreaseTimeTrack = Time.time + manaIncreaseDelay;
			}
		}

		if (pushRingActive)
		{
			pushRing.position = playerTorso.transform.position;

			if (pushRingTrack < Time.time)
			{
				pushRing.gameObject.SetActive(true);
				
				// After each pulse the ring fires again in pushRingDelay, 10 s at first. Upgrade 5
				// takes 2 s off the delay and off the pending timer.
				pushRingTrack = Time.time + pushRingDelay;
			}

		}
		
		
	}
	
	//below functions are getting called from other scripts, to get real time damage values.
	public int getPistolDamage()
	{
		
		if (shootScript.currentWeapon == 1)
		{	
			// The int Random.Range excludes its maximum. At 20 damage this gives 10..19.
			return Random.Range(pistolBulletDamage/2, pistolBulletDamage); //random range from half a damage and full damage value
			
		}
		else if (shootScript.currentWeapon == 2)
		{
			// Uzi: from a third to a half of the damage, truncated. At 20 this gives 6..10.
			return (int)Random.Range(pistolBulletDamage/3f, pistolBulletDamage/2f); //random range from third and half a damage value
			
		}
		else if (shootScript.currentWeapon == 3)
		{
			// Shotgun: from 0.5 to about 0.71 of the damage. At 20 this gives 10..14.
			return (int)Random.Range(pistolBulletDamage/2f, pistolBulletDamage/1.4f); //random range from half and down to .4 a damage value
			
		}
		
		// Any other weapon number deals no damage.
		return 0;
	}
	
	public int getFireballDamage()
	{
		return Random.Range(fireballDamage/2, fireballDamage); //random range from half a damage value and full damage value
	}
	
	public int getElectricLayerDamage()
	{
		return Random.Range(electricLayerDamage/2, electricLayerDamage); //random range from half a damage value and full damage value
	}
	
	public int getRayDamage()
	{
		return Random.Range(rayDamage/2, rayDamage); //random range from half a damage value and full damage value
	}
	
	//Function that brings up level screen every x amount of kills. Then it chooses three random options from option amounts.
	//options get filled up, and when they are empty they will not be able to be found/occur again.
	public void activateUpgradePanel()
	{

		
		if (killsAmount >= killsNumberUpgrade)
		{
			//play level up sound
			SoundManager.PlayCappedSFX(SoundManager.Load("LevelUp"), "levup");
			shootScript.uziShooting = false;
			
			//activate panel
			upgradePanel.IsEnabled = true;
			upgradePanel.IsVisible = true;
			
			//freeze time
			Time.timeScale = 0;
			
			int breakLimiter = 0;
			
			//keep track of upgrades already available
			int[] tempUpgrades = new int[3] {-1, -1, -1}; // stores index of upgrade on each root, to prevent found upgrade options of being found again.
			
			for (int i = 0; i < panels.Length; i++)
			{
				
				//choose random upgrade
				int chosenUpgrade = Random.Range(0, amountOfUpgradesPerUpgrade.Length); //range amount is the length of the array holding upgrade option amounts.
				
				
				// Rejects duplicates and exhausted upgrades, then retries the same panel by
				// undoing the increment.
				if (chosenUpgrade == tempUpgrades[0] || chosenUpgrade == tempUpgrades[1] || chosenUpgrade == tempUpgrades[2] || amountOfUpgradesPerUpgrade[chosenUpgrade] <= 0) 
				{
					i--; // search for another upgrade as this one is under temp upgrades, and needs to be found again
				}
				else
				{
					tempUpgrades[i]= chosenUpgrade;
					//apply upgrade apply to panel
					panels[i].upgradeNumber = chosenUpgrade;
					//refresh panels
					panels[i].refreshPanelContents();

				}
				breakLimiter ++;
				// Stops after 35 tries in total. Panels not reached keep their previous
				// upgradeNumber.
				if (breakLimiter >= 35) { Debug.Log("Avoided crash/endless loop in assigning upgrade."); breakLimiter = 0; break;} // occur if no upgrade options left.
				
			}
			
			//adjust to kill amount again, so it waits again some time to activate the upgrade panel screen
			killsNumberUpgrade = (int)(killsNumberUpgrade * 1.5f);
			
			levelBrogressBar.MaxValue = killsNumberUpgrade;
			
			//increase level
			level ++;
			levelLabel.Text = "Level " + level.ToString();
			
			//reset kills amount
			killsAmount = 0;
		}
	}
	
	
	
}
