/*
 * Shows either the main menu or the game panel when the scene starts, using the MenuState flag
 * that GUIScript saves before reloading the scene. It also loads the stored weapon into
 * shootScript.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    public dfPanel gamePanel;
    public dfPanel mainMenu;

    public AndroidAdMobBanner bottomBanner;

    public ShootScript shootScript;

    public bool menuMode = true;

    void Start()
    {
        menuMode = Load.LoadBool("MenuState");
        if(menuMode == false)
        {
            gamePanel.IsVisible = true;
            mainMenu.IsVisible = false;
            mainMenu.IsEnabled = false;
        }

        //startup game....
        shootScript.currentWeapon = Load.LoadInt("currentWeapon");
        shootScript.refreshGun();

        if (menuMode == true)
        {
            gamePanel.IsVisible = false;
            mainMenu.IsVisible = true;
            mainMenu.IsEnabled = true;
        }
    
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Starts play without a scene reload; CamScript checks menuMode being false to stop following
    /// menuFollowPoint and track the shot.
    /// </summary>
    public void playGame()
    {   
        clickSound();
        shootScript.currentWeapon = Load.LoadInt("currentWeapon");
        shootScript.refreshGun();
        bottomBanner.HideBanner();
        gamePanel.IsVisible = true;
        mainMenu.IsVisible = false;
        mainMenu.IsEnabled = false;
        menuMode = false;
    }

    public void initialRun()
    {
        // Makes the next load of the scene open in menu mode.
        Save.SaveBool("MenuState",true);
    }

    public void clickSound()
    {
        SoundManager.PlayCappedSFX(SoundManager.Load("UI Click"), "ButtonClick");
    }
}
