using UnityEngine;

/// <summary>
/// Menu-side save state: gold, unlocked powers and weapons with their costs, and the three power
/// slots. Builds the power and weapon container lists at start.
/// </summary>
public class PlayerStats : MonoBehaviour {

	public GameManagerScript gameScript;

	public int gold;
	public int weapon;
	public int weaponsAmount = 3;
	private int powersAmount = 6;

	public PowerDrag powerSlot1;
	public PowerDrag powerSlot2;
	public PowerDrag powerSlot3;

	//storing 2 scroll panels, one for powers, and one for weapons
	public Transform scrollPanel;
	public Transform powerContainer;
	public Transform[] powerContainers;

	public dfLabel goldLabel;

	//unlockable powers = true/false bool variables
	public bool[] unlockedPowers;
	public int[] powerCosts;

	//unlockable weapons = true/false bool variables
	public bool[] unlockedWeapons;
	public int[] weaponCosts;

	//weapon container prefab
	public Transform weaponContainer;
	//weapon container scroll panel
	public Transform weaponsScrollPanel;

	// Use this for initialization
	void Start () {

		// With no saved gold yet, the inspector value of gold stays.
		if (PlayerPrefs.HasKey("pGold"))
		{
			gold = Load.LoadInt("pGold");
		}

		gameScript = gameObject.GetComponent<GameManagerScript>();
		
		refreshGoldLabel();
	

		//Weapon Container
		unlockedWeapons = new bool[weaponsAmount + 1];
		// Indexed by weapon number. Weapons 0 and 1 cost nothing and start unlocked, so the array
		// must hold weaponsAmount + 1 entries.
		weaponCosts = new int[4]{0, 0, 1200 , 750};//amount does not matter since we will never spend more than what contains. this one contains cost (cost = cell) e.g. cost position 2 is cost for weapon position 2, which is first weapon we can unlock.
		unlockedWeapons[0] = true;
		unlockedWeapons[1] = true;

		// A saved array replaces the defaults whole, so its length is the one that was saved, not
		// weaponsAmount + 1.
		if (Load.LoadBoolArray("unlockedWeapons") != null)
		{
			unlockedWeapons = Load.LoadBoolArray("unlockedWeapons");
		}


		//Power Container
		unlockedPowers = new bool[powersAmount + 1];
		unlockedPowers[0] = true;
		unlockedPowers[1] = true;

		//loads the bool array for user unlocked powers.
		if (Load.LoadBoolArray("unlockedPowers") != null)
		{
			unlockedPowers = Load.LoadBoolArray("unlockedPowers");
		}

		// Indexed by power number 0..6. PowerDrag reads powerCosts[power] every frame, so it needs
		// one entry for each power id, including 0.
		powerCosts = new int[6 + 1]{0, 250,550,1000, 2000, 1750, 650}; //amount does not matter since we will never spend more than what contains. this one contains cost (cost = cell) e.g. cost position 2 is cost for power position 2, which is first power we can unlock.

		//loads previous saved powers
		powerSlot1.power = Load.LoadInt("powerSlot1");
		powerSlot2.power = Load.LoadInt("powerSlot2");
		powerSlot3.power = Load.LoadInt("powerSlot3");

		// With all three slots empty, slot 1 gets power 1 so the bar never starts blank. If power
		// 1 already sits in slot 2 or 3, slot 1 stays empty to avoid a duplicate.
		if (powerSlot1.power == 0 && powerSlot2.power != 1 && powerSlot3.power != 1)
		{
			powerSlot1.power = 1;
		}

		// Writes the slot values back at once, so the default above is persisted too.
		ApplyPowerBar();

		//--Power Containers Spawning

		//set bool array false/true
		bool[] tempContainerIDs = new bool[powersAmount + 1];
		//prevents 0 position power from being added up to container board
		tempContainerIDs[0] = true;

		// One container for each of ids 0..6: seven containers for six powers. The spare ones stay
		// at power 0 and act as empty drop targets.
		powerContainers = new Transform[powersAmount + 1];
		
		for (int i = 0; i < powerContainers.Length; i++) 
		{

			Transform spawned = Instantiate(powerContainer) as Transform;
			powerContainers[i] = spawned;
			spawned.parent = scrollPanel;


				// Each container takes the first power id not yet placed and not in a slot. Ids in
				// a slot are marked used without being placed. For example, with slots {1,3,0},
				// containers get 2, 4, 5, 6, then 0, 0, 0.
				for (int j = 1; j <= powersAmount; j++)
				{
					if (tempContainerIDs[j] == false)
					{
						if (powerSlot1.power != j && powerSlot2.power != j && powerSlot3.power != j)
						{

							// if is empty
							if (powerContainers[i].GetComponent<PowerDrag>().power == 0)
							{

								powerContainers[i].GetComponent<PowerDrag>().power = j;

								tempContainerIDs[j] = true;
							}
						}
						else
						{
							tempContainerIDs[j] = true;
						}	

					}


				}
		}



		// The template object in the scene is removed once copies exist, so it does not show as an
		// extra entry.
		Destroy(powerContainer.gameObject);

		//here spawn the weapon conts
		//weapon containers spawning
		for (int i = 1; i < weaponsAmount + 1; i++) 
		{
			Transform weaponC = Instantiate(weaponContainer) as Transform;
			weaponC.GetComponent<WeaponCont>().weapon = i;
			weaponC.parent = weaponsScrollPanel;			
			weaponC.GetComponent<WeaponCont>().Refresh();
		}
		
		
		Destroy(weaponContainer.gameObject);

		
	}//end of start
	
	// Update is called once per frame
	void Update () {
		
	}

	public void refreshGoldLabel()
	{
		// Reads the saved gold rather than the gold field, so the label shows only what has been
		// saved.
		goldLabel.Text = "Gold: " + Load.LoadInt("pGold").ToString();
	}

	public void loadMainMenu()
	{
		Application.LoadLevel("StartMenu");
	}

	public void ApplyPowerBar()
	{
		Save.SaveInt("powerSlot1", powerSlot1.power);
		Save.SaveInt("powerSlot2", powerSlot2.power);
		Save.SaveInt("powerSlot3", powerSlot3.power);

		Debug.Log("Power slot 1 saved to " + powerSlot1.power);
		Debug.Log("Power slot 2 saved to " + powerSlot2.power);
		Debug.Log("Power slot 3 saved to " + powerSlot3.power);

		// Called from Start, so gameScript must already be fetched before this runs.
		gameScript.resetPowerButtons();
	}
}
