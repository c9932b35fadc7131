using UnityEngine;

/// <summary>
/// Confirms a power purchase: checks gold, marks the power unlocked, charges the cost and saves
/// both.
/// </summary>
public class UnlockPanelScript : MonoBehaviour {

	public PlayerStats playerMain;

	public int currentPowerUnlock;

	public dfLabel insufficientFundsLabel;
	private float fundsLabelTimeTrack;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// Hides the insufficient-funds label 2.5 s after the last failed attempt.
		if (fundsLabelTimeTrack < Time.time) { insufficientFundsLabel.IsVisible = false; }

	}

	//unlocks the power by making its array value true, subs gold, destroys the unlock panel
	public void unlockPower()
	{
		//if has enough gold unlock power, else let player know he doesnt'
		if (playerMain.gold >= playerMain.powerCosts[currentPowerUnlock])
		{

			//unlock power
			playerMain.unlockedPowers[currentPowerUnlock] = true;

			//pay gold for unlocking
			playerMain.gold -= playerMain.powerCosts[currentPowerUnlock];
			
			//refresh gold label
			playerMain.goldLabel.Text = "Gold: " + playerMain.gold.ToString();
			
			//save power
			Save.SaveInt("pGold", playerMain.gold);
			
			//save unlocked power
			Save.SaveBoolArray("unlockedPowers", playerMain.unlockedPowers);

			gameObject.GetComponent<dfPanel>().IsVisible = false;
		}
		else
		{
			insufficientFundsLabel.IsVisible = true;
			fundsLabelTimeTrack = Time.time + 2.5f;
		}
		

	}
}
