/*
 * Drives one of the three power slot buttons. GameManagerScript sets power from a saved slot and
 * calls refreshButton to set the label or hide the button. A tap runs OnClick, which acts only
 * while a shot is in flight and the game is not paused. If the player has enough mana, OnClick
 * applies the chosen power, shows the cost for 0.65 s and subtracts it, and GameManagerScript's
 * FixedUpdate hides that cost message once the time passes.
 */
using UnityEngine;

public class PowerButtonScript : MonoBehaviour
{
    private GameManagerScript gameScript;
    private PlayerScript playerScript;
    public ShootScript shootScript;
   
    public int power = 0;
    public dfButton buttonScript;

    // Use this for initialization
    void Start()
    {
        gameScript = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManagerScript>();
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnMultiTouch()
    {
        // Touch input goes through the same path as a mouse click.
        OnClick();
    }

    void OnClick()
    {
        // Needs the cannon fired and the shot not yet stopped, and ignores taps while PauseGame
        // holds timeScale at 0.
        if((gameScript.objectStopped == false)&&(gameScript.cannonScript.cannonShot == true)&&(Time.timeScale != 0.0f))
        {
            // Power values outside 1 to 6 match no branch, so the tap does nothing.
            int mana = 0;
            // Each branch checks the cost first, then applies the effect, vibrates if the device
            // has a vibrator and the option is on, then posts and subtracts the cost.
            if (power == 1)
            {
                mana = 20;
                if (playerScript.mana >= mana)
                {
                    //NUDGE IT!
                    gameScript.shotObject.rigidbody2D.velocity = gameScript.shotObject.rigidbody2D.velocity + new Vector2(20f, 35f);
                    gameScript.nudgeEffect.particleSystem.Play();
                    SoundManager.PlayCappedSFX(SoundManager.Load("Sky Float 3"), "Boost");
                    if ((VibrationManager.HasVibrator()) && (gameScript.vibrate == true))
                    {
                        VibrationManager.Vibrate(5);
                    }
                    // Every successful power sets this timestamp; GameManagerScript hides the
                    // "-cost" label 0.65 s later.
                    gameScript.manaDecreaseTimeTrack = Time.time + 0.65f;
                    gameScript.manaDecreaseMessage.IsVisible = true;
                    gameScript.manaDecreaseMessage.Text = "-" + mana;

                    // Mana is taken only after the check passes, so this subtraction never takes
                    // it below zero.
                    playerScript.mana -= mana;
                }
            }
            else if (power == 2)
            {
                mana = 60;
                // The health condition keeps the 60 mana from being spent at full health.
                if (playerScript.mana >= mana && playerScript.health < playerScript.healthBar.MaxValue)
                {
                    SoundManager.PlayCappedSFX(SoundManager.Load("Sky Float 3"), "Flap");
                    if ((VibrationManager.HasVibrator()) && (gameScript.vibrate == true))
                    {
                        VibrationManager.Vibrate(5);
                    }
                    // Healing stops at the bar maximum; at full health nothing is spent.
                    if (playerScript.health < playerScript.healthBar.MaxValue)
                    {
                        // Heals 50 but caps at the bar maximum. At 80 of 100, health goes to 130
                        // and is cut to 100, which still costs 60.
                        playerScript.health += 50;
                        if (playerScript.health > playerScript.healthBar.MaxValue)
                        {
                            playerScript.health = (int)playerScript.healthBar.MaxValue;
                        }
                    }
                    gameScript.manaDecreaseTimeTrack = Time.time + 0.65f;
                    gameScript.manaDecreaseMessage.IsVisible = true;
                    gameScript.manaDecreaseMessage.Text = "-" + mana;

                    playerScript.mana -= mana;
                }
            }
            else if (power == 3)
            {
                mana = 25;
                if (playerScript.mana >= mana)
                {
                    //spawn some fire....
                    shootScript.fireballMode = true;
                    // Turns fireball mode on and gunMode off, and disables the gun1 and gun1rig
                    // components; the message below prompts the tap.
                    shootScript.gunMode = false;
                    shootScript.gun1.enabled = false;
                    shootScript.gun1rig.enabled = false;
                    if ((VibrationManager.HasVibrator()) && (gameScript.vibrate == true))
                    {
                        VibrationManager.Vibrate(5);
                    }
                    gameScript.midMessage.Text = "Tap to shoot fireball!";
                    gameScript.midMessage.IsVisible = true;

                    gameScript.manaDecreaseTimeTrack = Time.time + 0.65f;
                    gameScript.manaDecreaseMessage.IsVisible = true;
                    gameScript.manaDecreaseMessage.Text = "-" + mana;

                    // Makes the in-hand fireball object active.
                    shootScript.fireballonhandObject.SetActive(true);

                    playerScript.mana -= mana;
                }
            }
            else if (power == 4)
            {
                mana = 50;
                if (playerScript.mana >= mana)
                {
                    //Create a ring around user...

                    shootScript.fireShieldMode = true;
                    // Same switch as the fireball: gunMode and the gun1 components go off, with
                    // fireShieldMode on instead.
                    shootScript.gunMode = false;
                    shootScript.gun1.enabled = false;
                    shootScript.gun1rig.enabled = false;
                    if ((VibrationManager.HasVibrator()) && (gameScript.vibrate == true))
                    {
                        VibrationManager.Vibrate(5);
                    }
                    gameScript.midMessage.Text = "Tap to deploy shield!";
                    gameScript.midMessage.IsVisible = true;

                    gameScript.manaDecreaseTimeTrack = Time.time + 0.65f;
                    gameScript.manaDecreaseMessage.IsVisible = true;
                    gameScript.manaDecreaseMessage.Text = "-" + mana;

                    playerScript.mana -= mana;
                }
            }
            else if (power == 5)
            {
                mana = 50;
                if (playerScript.mana >= mana)
                {
                    //Parralel rods of lightning..
                    SpawnUtility.Spawn(shootScript.electricLayer, gameScript.shotObject.transform.position, Quaternion.Euler(0,0,90));

                    if ((VibrationManager.HasVibrator()) && (gameScript.vibrate == true))
                    {
                        // A slightly longer vibration than the 5 the other powers use.
                        VibrationManager.Vibrate(7);
                    }

                    gameScript.manaDecreaseTimeTrack = Time.time + 0.65f;
                    gameScript.manaDecreaseMessage.IsVisible = true;
                    gameScript.manaDecreaseMessage.Text = "-" + mana;

                    playerScript.mana -= mana;
                }
            }
            else if (power == 6)
            {
                mana = 35;
                if (playerScript.mana >= mana)
                {
                    //fire the railgun....
                    shootScript.rayShotMode = true;
                    // Unlike fireball and shield, ray mode leaves gun1 and gun1rig enabled.
                    shootScript.gunMode = false;
                    if ((VibrationManager.HasVibrator()) && (gameScript.vibrate == true))
                    {
                        VibrationManager.Vibrate(5);
                    }
                    gameScript.midMessage.Text = "Tap to shoot ray!";
                    gameScript.midMessage.IsVisible = true;

                    gameScript.manaDecreaseTimeTrack = Time.time + 0.65f;
                    gameScript.manaDecreaseMessage.IsVisible = true;
                    gameScript.manaDecreaseMessage.Text = "-" + mana;

                    playerScript.mana -= mana;
                }
            }
        }
    }

    public void refreshButton()
    {
        // Sets the visibility and label for each slot value; 0 hides the button, and any value
        // above 6 leaves it as it was.
        if(power == 0)
        {
            buttonScript.IsVisible = false;
            buttonScript.Text = string.Empty;
        }
        else if (power == 1)
        {
            buttonScript.IsVisible = true;
            buttonScript.Text = "Boost";
        }
        else if (power == 2)
        {
            buttonScript.IsVisible = true;
            buttonScript.Text = "Health";
        }
        else if (power == 3)
        {
            buttonScript.IsVisible = true;
            buttonScript.Text = "Fireball";
        }
        else if (power == 4)
        {
            buttonScript.IsVisible = true;
            // The newline splits the label over two lines.
            buttonScript.Text = "Fire\nShield";
        }
        else if (power == 5)
        {
            buttonScript.IsVisible = true;
            buttonScript.Text = "Electric\nLayer";
        }
        else if (power == 6)
        {
            buttonScript.IsVisible = true;
            buttonScript.Text = "RayShot";
        }
    }
}
