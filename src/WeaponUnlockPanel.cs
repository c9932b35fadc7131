using UnityEngine;

/// <summary>
/// Confirms a weapon purchase, in the same way as UnlockPanelScript but using the weapon arrays.
/// </summary>
public class WeaponUnlockPanel : MonoBehaviour {

	public PlayerStats playerMain;
	
	public int currentWeaponUnlock;
	
	public dfLabel insufficientFundsLabel;
	private float fundsLabelTimeTrack;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (fundsLabelTimeTrack < Time.time) { insufficientFundsLabel.IsVisible = false; }
		
	}
	
	//unlocks the power by making its array value true, subs gold, destroys the unlock panel
	public void unlockPower()
	{
		//if has enough gold unlock power, else let player know he doesnt'
		if (playerMain.gold >= playerMain.weaponCosts[currentWeaponUnlock])
		{
			
			//unlock weapon
			playerMain.unlockedWeapons[currentWeaponUnlock] = true;
			
			//pay gold for unlocking
			playerMain.gold -= playerMain.weaponCosts[currentWeaponUnlock];
			
			//refresh gold label
			playerMain.goldLabel.Text = "Gold: " + playerMain.gold.ToString();
			
			//save power
			Save.SaveInt("pGold", playerMain.gold);
			
			//save unlocked power
			Save.SaveBoolArray("unlockedWeapons", playerMain.unlockedWeapons);
			
			gameObject.GetComponent<dfPanel>().IsVisible = false;
		}
		else
		{
			insufficientFundsLabel.IsVisible = true;
			fundsLabelTimeTrack = Time.time + 2.5f;
		}
		
		
	}
}
