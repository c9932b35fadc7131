/*
 * Handles the in-game menu buttons and the Google Play link. Pause stops time and shows the
 * banner; resume hides it and restarts time unless the upgrade panel is open. Menu and restart
 * both fade to black, store MenuState and reload GameScene, where MenuManager reads that flag to
 * pick menu or play. Score submission and the leaderboard first call connect, which registers
 * event listeners and starts the connection once per instance.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class GUIScript : MonoBehaviour
{

    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";


    public Cannon cannonScript;
    public GameManagerScript gameScript;
    public MenuManager menuManager;
    private PlayerScript playerScript;

    public dfButton shootButton;

    public dfButton rotateUpButton;
    public dfButton rotateDownButton;
    public dfProgressBar powerBar;

    public dfButton menuButton;
    public dfButton resumeButton;
    public dfLabel endMessageLabel;
    public dfLabel killsLabel;

    public dfButton powerButton1, powerButton2, powerButton3;
    public dfSlider musicVolumeSlider, sfxVolumeSlider;
    public dfCheckbox vibrateBox;
    public dfCheckbox fpsBox;
    public dfLabel fpsLabel;

    public dfPanel upgradePanel;

    private GPLeaderBoard loadedLeaderBoard;
    private GPCollectionType displayCollection;

    public GameObject resultContainer;
    public Transform leaderboardScrollPanel;

    private bool connected = false;
   

    void Start()
    {
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();

        connect();
    }

    // Update is called once per frame
    void Update()
    {
        // Unscaled time keeps the readout live while paused at timeScale 0; a 0.0167 s frame shows
        // "FPS: 60".
        fpsLabel.Text = "FPS: " + (1f / Time.unscaledDeltaTime).ToString("F0");
    }

    public void LoadMainmenu()
    {
        SoundManager.PlayCappedSFX(SoundManager.Load("Button 1"), "BleepSoundNormal");

        gameScript.faderPrefab.fadeColor = Color.black;
        gameScript.faderPrefab.maxDensity = 1.0f;
        Fader.Instance.FadeIn(0.5f).Pause(0.25f).StartCoroutine(this, reloadMainMenu());
        // timeScale is global and survives a scene load, so it is reset here in case PauseGame had
        // set it to 0.
        Time.timeScale = 1.0f;
    }

    public void PauseGame()
    {
        //Turn on the banner....
        gameScript.bottomBanner.ShowBanner();
        SoundManager.PlayCappedSFX(SoundManager.Load("Button 5"), "BleepSound");
        Time.timeScale = 0.0f;
    }
    public void ResumeGame()
    {
        //hide the banner....
        gameScript.bottomBanner.HideBanner();
        SoundManager.PlayCappedSFX(SoundManager.Load("Button 1"), "BleepSoundNormal");

        // While the upgrade panel is still visible the game stays at timeScale 0 even though the
        // banner is hidden.
        if (upgradePanel.IsVisible == false)
        {
            Time.timeScale = 1.0f;
        }
    }
    public void ResetGame()
    {
        SoundManager.PlayCappedSFX(SoundManager.Load("Button 1"), "BleepSoundNormal");

        gameScript.faderPrefab.fadeColor = Color.black;
        gameScript.faderPrefab.maxDensity = 1.0f;
        Fader.Instance.FadeIn(0.5f).Pause(0.25f).StartCoroutine(this, reloadGameScene());
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Both reloads load the same scene and differ only in the saved MenuState, so
    /// MenuManager.Start opens the game panel for false or the main menu for true.
    /// </summary>
    IEnumerator reloadGameScene()
    {
        Save.SaveBool("MenuState", false);
        Application.LoadLevel("GameScene");
        yield break;
    }

    IEnumerator reloadMainMenu()
    {
        Save.SaveBool("MenuState", true);
        Application.LoadLevel("GameScene");
        yield break;
    }

    public void resetAll()
    {
        Save.DeleteAll();
    }

    public void addGold()
    {
        // Adds 500 to the stored gold total, so 120 becomes 620; GameManagerScript.gold is not
        // changed.
        Save.SaveInt("pGold", Load.LoadInt("pGold") + 500);
    }

    public void applyOptionsSettings()
    {
        //music
        SoundManager.SetVolumeMusic(musicVolumeSlider.Value);
        //vibration
        gameScript.vibrate = vibrateBox.IsChecked;

        // fpsMode is saved first and then read back from storage to set the label, so the label
        // shows what was stored.
        Save.SaveBool("fpsMode",fpsBox.IsChecked);
        fpsLabel.IsVisible = Load.LoadBool("fpsMode");
    }

    public void connect()
    {
        // The flag keeps the listeners from being added again on each score submit or leaderboard
        // call. It is set as soon as the request is made, not when OnAuth reports success, so
        // later calls do not reconnect.
        if (!connected) {

            Singletone<GooglePlayConnection>.instance.addEventListener("player_connected", OnAuth);
            Singletone<GooglePlayConnection>.instance.addEventListener("player_disconnected", OnAuthFailed);
            Singletone<GooglePlayManager>.instance.addEventListener("score_request_received", OnScoreListLoaded);
            Singletone<GooglePlayConnection>.instance.connect();

            
            connected = true;
        }
        
    }

    public void sumbitScore()
    {
        connect();

        // Submits the stored best distance and this run's kill count to two separate leaderboards.
        Singletone<GooglePlayManager>.instance.submitScoreById(LEADERBOARD_ID, gameScript.highScore);
        Singletone<GooglePlayManager>.instance.submitScoreById("YOUR_KILLS_LEADERBOARD_ID", playerScript.kills);
    }
    public void ShowleaderBoard()
    {
        connect();

        Singletone<GooglePlayManager>.instance.showLeaderBoardsUI();
   
    }

    private void OnScoreListLoaded() {
        Debug.Log("Scores loaded");
        Debug.Log(LEADERBOARD_ID);
        loadedLeaderBoard = Singletone<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID);
        Debug.Log(loadedLeaderBoard);
    }
    private void OnAuth() {
        Debug.Log("Player Authed");
    }

    private void OnAuthFailed() {
        Debug.Log("Player auntification failed");
    }
}
