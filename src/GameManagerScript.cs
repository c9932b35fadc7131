/*
 * Runs the flow of one shot. It picks a random background, loads the three saved power slots, and
 * before the shot sweeps powerValue back and forth between the power bar's limits. Once the cannon
 * fires, Update turns the shot object's x position into a distance, and FixedUpdate waits until
 * that object comes to rest or the player dies. It then stops spawning, records a new best
 * distance, submits scores, adds the run's gold to the saved total and shows the death panel.
 */
using UnityEngine;

public class GameManagerScript : MonoBehaviour
{
    public MenuManager menuManager;
    public int gold;
    public dfLabel goldLabel;
    public AndroidAdMobBanner bottomBanner;
    public DefaultScreenFader faderPrefab;
    public GUIScript guiScript;
    public PlayerScript playerScript;
    private AirSpawnerScript airSpawnerScript;
    public SpawnerScript spawnerScript;

    public bool playerDead = false;

    public bool vibrate = true;
    public dfLabel midMessage;

    public Transform mainCamera;

    //This is the touch distance where the player is, from the finger...
    public float touchDistanceFromPlayer;

    public Transform damageLabelPrefab;

    public Transform airSpawner;

    //Update one thread at a time....
    public dfLabel threadUpdateLabel;
    public float threadUpdateL;

    public GameObject groundHit;
    public GameObject nudgeEffect;

    public float manaDecreaseTimeTrack;
    public dfLabel manaDecreaseMessage;

    //set up hscoring....
    public int highScore;
    public dfLabel highScoreLabel;
    public dfLabel highScoreChangeLabel;
    public dfLabel goldOverallLabel;
    private bool updateGold = false;

    public int distance;
    public dfLabel distanceLabel;
    public float powerIncrement = 90f;
    public float powerValue;

    public dfPanel deathPanel;

    public GameObject shotObject;
    public GameObject headObject;

    public GameObject topArm1, bottomArm1, hand1;
    public GameObject topArm2, bottomArm2, hand2;

    public GameObject topLeg1, bottomLeg1, foot1;
    public GameObject topLeg2, bottomLeg2, foot2;


    public bool objectStopped = false;

    //Power slot handling
    public Cannon cannonScript;
    public PowerButtonScript[] powerupButtons;

    //Mine and crate sprites
    public Sprite normalSprite;
    public Sprite crateSprite;
    public Sprite mineSprite;
    public Sprite barrelSprite;
    public Sprite airMineSprite;
    
    //Comboo handling!
    public float comboTimeTrack;
    public float comboNumber;

    public float comboLabelTimeTrack;
    public dfLabel comboLabel;

    public GameObject backgroundPlane;
    public GameObject backgroundBloon;

    void Awake()
    {
        Fader.Instance.FadeOut(0.5f);

        // NeverSleep stops the device from dimming and locking the screen while this scene runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {
        // A stored 0, the default for a missing key, becomes weapon 1.
        if (Load.LoadInt("currentWeapon") == 0)
        {
            Save.SaveInt("currentWeapon", 1);
        }

        SoundManager.SetVolumeMusic(0.65f);
        SoundManager.SetVolumeSFX(0.45f);
        airSpawnerScript = GameObject.FindGameObjectWithTag("AirSpawner").GetComponent<AirSpawnerScript>();
        // The int overload excludes its upper bound, so this yields only 1 or 2, one for each
        // background.
        int backgroundLevel = Random.Range(1, 3);
        if(backgroundLevel == 1)
        {
            Instantiate(backgroundBloon, new Vector3(-51f,-0.8f,0), Quaternion.identity);
        }
        else if (backgroundLevel == 2)
        {
            Instantiate(backgroundPlane, new Vector3(-65f,-0.7f,0), Quaternion.identity);
        }

        // The buttons are found by the object names powerButton1 to powerButton3, so those objects
        // must exist in the scene when Start runs.
        powerupButtons = new PowerButtonScript[3];
        for(int i = 0; i < powerupButtons.Length; i++)
        {
            powerupButtons[i] = GameObject.Find("powerButton" + (i + 1)).GetComponent<PowerButtonScript>();
        }

        resetPowerButtons();

        //for highscores
        highScore = Load.LoadInt("hScore");
    }


    // Update is called once per frame
    void Update()
    {
        if (cannonScript.cannonShot == true)
        {
            //Display distance and get highscore
            distance = (int)(shotObject.transform.position.x + 30) / 2;
            distanceLabel.Text = "Distance: " + distance.ToString() + "m";

        }
        else
        {
            //not shot yet, so keep in default settings
            distance = 0;

            //make this increment clamping.
            powerValue += powerIncrement * Time.deltaTime;
            if ((powerValue >= guiScript.powerBar.MaxValue) || (powerValue <= guiScript.powerBar.MinValue))
            {
                powerIncrement = -powerIncrement;
            }
        }
    }
    void FixedUpdate()
    {
        if(comboLabelTimeTrack < Time.time)
        {
            comboLabel.IsVisible = false;
        }

        if (manaDecreaseTimeTrack < Time.time)
        {
            manaDecreaseMessage.IsVisible = false;
            // The air spawner is placed 20 units left of and 20 above the camera. The move repeats
            // every step once the mana message has expired.
            airSpawner.position = mainCamera.position - new Vector3(20, -20, 0); //so if god tells things, they appear on screen at same time....
        }

        // threadUpdateL gates the end check. It is pushed 2 s ahead after each pass, so the end
        // labels refresh at most every 2 s.
        if (threadUpdateL < Time.time)
        {
            //check if the level is finished...
            if (((Mathf.Abs(shotObject.rigidbody2D.velocity.x) < 0.03f) && (Mathf.Abs(shotObject.rigidbody2D.velocity.y) < 0.03f)
                && (cannonScript.cannonShot == true)) || (playerDead == true))
            {
                // objectStopped makes these one-time actions run only on the first pass, while the
                // labels below keep refreshing.
                if (objectStopped == false)
                {
                    //stop the airobject spawner.....
                    airSpawnerScript.spawnerActive = false;
                    spawnerScript.setAllTriggersFalse();
                    //Save highscore before change
                    if (distance > highScore)
                    {
                        highScore = distance;
                        highScoreChangeLabel.IsVisible = true;
                        Save.SaveInt("hScore", highScore);
                    }
                    //sumbit the score to the players score
                    guiScript.sumbitScore();

                    playerScript.pushRingActive = false;
        
                    bottomBanner.ShowBanner();
                    if(playerDead)
                    {
                        guiScript.endMessageLabel.Text = "You died!";
                    }
                }
                objectStopped = true;

                //Update players gold amount, only once - if used in fixedupdate it happens every frame.
                if (updateGold == false)
                {
                    // Adds the run's gold to the stored total and keeps the sum in gold: 300 saved
                    // plus 40 earned stores and shows 340. updateGold stops the amount from being
                    // added again on later passes.
                    int tempGold = Load.LoadInt("pGold") + gold;
                    Save.SaveInt("pGold", tempGold);
                    gold = tempGold;
                    Debug.Log("Players gold is now " + gold);
                    goldOverallLabel.Text = "Gold: " + gold;
                    updateGold = true;
                }

                //set menu stats
                guiScript.killsLabel.Text = "Kills: " + playerScript.kills.ToString();
                threadUpdateLabel.Text = Time.time.ToString("F1");
                highScoreLabel.Text = "Best distance: " + highScore.ToString("F0") + "m";

                deathPanel.IsVisible = true;

                threadUpdateL = Time.time + 2f;
            }
        }
    }

    public void ResetHighScores()
    {
        Save.DeleteAll();
        // Resets the in-memory best so the next comparison is against 0, not the value loaded in
        // Start.
        highScore = 0;
        highScoreLabel.Text = "Highscore: " + highScore.ToString("F2") + "m";
    }

    public void BackToMainMenu()
    {
        Application.LoadLevel("StartMenu");
        // timeScale persists across scene loads, so it is restored here.
        Time.timeScale = 1.0f;
    }

    public void resetPowerButtons()
    {
        // A slot value of 0 makes refreshButton hide that button.
        powerupButtons[0].power = Load.LoadInt("powerSlot1");
        powerupButtons[1].power = Load.LoadInt("powerSlot2");
        powerupButtons[2].power = Load.LoadInt("powerSlot3");

        powerupButtons[0].refreshButton();
        powerupButtons[1].refreshButton();
        powerupButtons[2].refreshButton();
    }
}
