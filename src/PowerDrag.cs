using UnityEngine;

/// <summary>
/// One power button, either in the container board (powerContainer true) or in one of the three
/// slots. Holds a power id 0..6, where 0 means empty.
/// </summary>
public class PowerDrag : MonoBehaviour {

	public PlayerStats playerMain;

	//Main button/ I mean power slot number or container.
	public dfButton currentButton;


	public bool powerContainer; // we know if this container is in the container board or slot board.

	public int power; // tells us the power number, for example power 1 is boost powerup.

	//main button info??
	public dfButton unlockButton;

	//each button can get opened have its own unlock panel/window
	public dfPanel unlockPanel;
	public dfLabel unlockPanelText; // changes its content depending on the power number
	public UnlockPanelScript unlockScript; //for unlocking, applies changes with unlocked bool and subs gold, destroys unlock panel upon unlocking

	//cost label for containers
	public dfLabel costLabel;

	public dfPanel infoPanel;
	public InfoPanelScript infoPanelScript;
	// Use this for initialization
	void Start () {
	
		currentButton = gameObject.GetComponent<dfButton>();
		Refresh();
		
	}
	
	// Update is called once per frame
	void Update () {
		Refresh();
		if (powerContainer) //if its the base panels
		{
			//replace cost button with cost given to the power in array
			costLabel.Text = playerMain.powerCosts[power].ToString();

			if (power > 0)
			{
				currentButton.IsVisible = true;
				
				if (!playerMain.unlockedPowers[power]) //if the power is not unlocked yet
				{

					unlockButton.IsVisible = true; //unlock button visible

				}
				else
				{
					unlockButton.IsVisible = false; //cost label invisible
					costLabel.IsVisible = false;
				}
				
			}
			else
			{
				currentButton.IsVisible = false;
			}

		}
		else if (!powerContainer) // if its the main buttons
		{
			if (power > 0)
			{
				// A slot with a power gets the filled sprite. An empty slot has no background.
				currentButton.BackgroundSprite = "cont10000";
			}
			else
			{
				currentButton.BackgroundSprite = string.Empty;
			}
		}

	}// end of function

	public void OnDragStart(dfControl source, dfDragEventArgs args)
	{

		// Only unlocked, non-empty powers can be dragged. Index 0 is unlocked by default, so an
		// empty slot reaches the power check below and goes no further.
		if (playerMain.unlockedPowers[power]) 
		{
			args.Data = this;
			
			if (power > 0)
			{
				args.State = dfDragDropState.Dragging;
				args.Use();
			}
		}

	}
	
	// Cleans up the drag container if we didn't land in a drop target
	public void OnDragEnd( dfControl source, dfDragEventArgs args )
	{
		
		// If the drop missed every target, the dragged power moves to the first empty container
		// and the source becomes empty. If no container is empty, nothing changes.
		if( args.State == dfDragDropState.Dropped ) 
			Refresh();

		else if (args.State != dfDragDropState.Dropped) // if failed to apply to slot, apply to first object empty
		{
			// cycle through all the containers untill someone with the power 0 assigned is found
			for (int i = 0; i < playerMain.powerContainers.Length; i++)
			{
				if (playerMain.powerContainers[i].GetComponent<PowerDrag>().power == 0)
				{
					playerMain.powerContainers[i].GetComponent<PowerDrag>().power = power;
					power = 0;
					break;
				}
			}
		}		
	}

	public void OnDragDrop( dfControl source, dfDragEventArgs args )
	{
		
		if( args.Data is PowerDrag ) 
		{

			//dragged container
			PowerDrag dragData = (PowerDrag)args.Data;

			// Checks that the target's own power is unlocked. The two values then swap, and an
			// empty target leaves the source empty.
			if (playerMain.unlockedPowers[power]) //if power current container is unlocked
			{
				int temppower = power;

				if(dragData.power > 0)
				{
					power = dragData.power;
				}

				if (temppower > 0) //if the power was not 0
				{
					dragData.power = temppower;
				}
				else //if it was 0 set drag source to 0
				{
					dragData.power = 0;
				}
				
				
				
				
				args.State = dfDragDropState.Dropped;
				args.Use();
				
				Refresh();
				dragData.Refresh();
			}
		}
		
	}

	//refreshes whenever a power is applied
	public void Refresh()
	{

		// The ids here must match the ids used for costs and unlocks in PlayerStats.
		if (power == 0) // empty
		{
			currentButton.Text = string.Empty;
		}
		else if (power == 1) //Boost
		{
			currentButton.Text = "Boost";
		}
		else if (power == 2) // Health
		{
			currentButton.Text = "Health";
		}
		else if (power == 3) // Fireball
		{
			currentButton.Text = "Fireball";
		}
		else if (power == 4) // Fireshield
		{
			currentButton.Text = "Fire shield";
		}
		else if (power == 5) // Electric layer
		{
			currentButton.Text = "Electric layer";
		}
		else if (power == 6) // Ray shoot
		{
			currentButton.Text = "Ray shot";
		}
		

	}

	//open unlock panel on unlock button click
	public void unlockPanelMethod()
	{
		unlockPanel.IsVisible = true;

		//set text
		unlockPanelText.Text = "Are you sure you want to unlock the " + currentButton.Text + " power, it will cost " + playerMain.powerCosts[power].ToString() + ".";

		//set script power updater value to unlock
		unlockScript.currentPowerUnlock = power;

	}

	//info panel open
	public void infoPanelMethod()
	{
		//open panel
		infoPanel.IsVisible = true;

		//set layers power
		infoPanelScript.power = power;

		//refresh text
		infoPanelScript.refreshText();

	}//end of function
} //end of class
