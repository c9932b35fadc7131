/*
 * Checks the whole game scene through the Scene helper. Each test reloads the scene from cleared
 * or seeded PlayerPrefs, drives it with commands, single frames or direct field changes, and then
 * asserts on controls, saved keys and component state. A seed callback runs after
 * PlayerPrefs.DeleteAll and before GameScene.Load, so the scene starts up reading those values.
 * The fixed random seed and time scale that Load sets keep obstacle layouts and timings
 * repeatable, and test parallelization is turned off for the assembly, so tests never share the
 * engine at the same time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scene, the launch, the flight, the ground, the end of a run and the menu's own controls.
public class SceneTests
{
    [Fact]
    public void TheSceneOpensByTheSavedMenuStateWithThePowerButtonsFromTheSave()
    {
        // With nothing saved, the scene opens in play, only Boost is on a power button, and the
        // second button is hidden.
        Scene.Load();
        Engine.Run(0.5f);
        Assert.True(Scene.Shown("gamePanel"));
        Assert.False(Scene.Shown("mainMenu"));
        // The precision of 1 compares the camera's x rounded to one decimal place, so about -25.0.
        Assert.Equal(-25f, Camera.main.transform.position.x, 1);
        // Exactly one background mover exists before the shot; the flight test later expects it to
        // be gone.
        Assert.Single(Object.FindObjectsOfType<BackgroundPlaneMove>());
        Assert.Equal("Boost", Scene.Control<dfButton>("powerButton1").Text);
        Assert.False(Scene.Shown("powerButton2"));

        // A saved MenuState opens the menu with the camera at -65, and powerSlot2 = 3 puts
        // Fireball on the second button.
        Scene.Load(() => { Save.SaveBool("MenuState", true); Save.SaveInt("powerSlot2", 3); });
        Engine.Run(0.5f);
        Assert.True(Scene.Shown("mainMenu"));
        Assert.False(Scene.Shown("gamePanel"));
        Assert.Equal(-65f, Camera.main.transform.position.x, 1);
        Assert.Equal("Fireball", Scene.Control<dfButton>("powerButton2").Text);
        // Slot 1 was empty and Boost was in no other slot, so it gets Boost.
        Assert.Equal(1, Load.LoadInt("powerSlot1"));
    }

    [Fact]
    public void PlayFromTheMainMenuShowsTheGameAndTurnsTheCameraToTheCannon()
    {
        // Play takes the camera from the menu position at -65 to the play position at about -25,
        // which is why the camera is only checked to be past -26 after 1.5 s.
        Scene.Load(() => Save.SaveBool("MenuState", true));
        Scene.Do("click Play", "wait 1.5");
        Assert.True(Scene.Shown("gamePanel"));
        Assert.False(Scene.Shown("mainMenu"));
        Assert.True(Camera.main.transform.position.x > -26f);
    }

    [Fact]
    public void TheCannonAimsSixStepsUpAndFiveDownAtMost()
    {
        Scene.Load();
        Transform pivot = Scene.Get<Cannon>().cannonPivot;
        // Eight clicks up stop at 18 degrees, which is six steps of 3; thirteen clicks down then
        // stop at 345, which is -15, or five steps below level.
        for (int i = 0; i < 8; i++) Scene.Do("click rotateUpButton");
        Assert.Equal(18f, pivot.localRotation.eulerAngles.z, 2);
        for (int i = 0; i < 13; i++) Scene.Do("click rotateDownButton");
        Assert.Equal(345f, pivot.localRotation.eulerAngles.z, 2);
    }

    [Fact]
    public void ThePowerSwingsBetweenTheBarsLimitsUntilTheCannonFires()
    {
        GameManagerScript game = Scene.Load();
        float low = 1000f, high = -1000f;
        for (int i = 0; i < 200; i++)
        {
            // Each frame samples the swing, so the extremes are only checked to within 2 of 0 and
            // 150.
            Engine.Frame();
            low = System.Math.Min(low, game.powerValue);
            high = System.Math.Max(high, game.powerValue);
        }
        Assert.InRange(low, -2f, 2f);
        Assert.InRange(high, 148f, 152f);

        Cannon cannon = Scene.Get<Cannon>();
        Scene.Do("click shootButton");
        Rigidbody2D body = game.shotObject.rigidbody2D;
        Assert.False(body.isKinematic);
        // The launch velocity is the cannon's up vector scaled by the power at the moment of
        // firing, compared to three decimal places.
        Assert.Equal((cannon.transform.up * game.powerValue).x, body.velocity.x, 3);
        Assert.Equal("Tap screen to shoot!", game.midMessage.Text);
        Assert.False(Scene.Shown("shootButton"));
        Assert.True(cannon.smokePuffs.particleSystem.isPlaying);
        Scene.Do("wait 0.1");
        Vector2 flying = body.velocity;
        // Firing again while the torso is already in flight must leave its velocity exactly as it
        // was.
        Scene.Do("call Cannon ShootObject");
        Assert.Equal(flying, body.velocity);
        Assert.Null(Scene.Get<ShipTilt>());
    }

    [Fact]
    public void InFlightTheReadoutsAndCameraFollowAndTheAirSpawnerComesOn()
    {
        GameManagerScript game = Scene.Load();
        Scene.Do("wait 0.9", "click shootButton", "wait 2");
        Vector3 at = game.shotObject.transform.position;
        string screen = Scene.Do("show");
        // The distance readout casts first and then halves with an integer division: a torso at x
        // = 51.7 gives 81.7, then 81, then 40 m. The height readout is y halved and shown with no
        // decimals, so y = 12.4 reads 6 m.
        Assert.Contains("distanceLabel: Distance: " + (int)(at.x + 30) / 2 + "m", screen);
        Assert.Contains("heightLabel: Height: " + (at.y / 2f).ToString("F0") + "m", screen);
        // The camera trails the torso by no more than 10 units and never gets ahead of it.
        Assert.InRange(Camera.main.transform.position.x, at.x - 10f, at.x);
        Assert.Null(Scene.Get<MenuPatch>());
        Assert.True(Scene.Get<AirSpawnerScript>().spawnerActive);
        Assert.Null(Scene.Get<BackgroundPlaneMove>());
    }

    [Fact]
    public void AWeakShotSplashesIntoTheWaterAndTheCameraFollowsTheSplash()
    {
        // Firing with no wait makes the weak shot here; it lands in water within a second and
        // leaves a splash clone.
        Scene.Load();
        Scene.Do("click shootButton", "wait 1");
        Transform splash = GameObject.Find("splash(Clone)").transform;
        Assert.Same(splash, Scene.Get<CamScript>().followObject);
        Scene.Do("wait 3");
        // Three seconds later the camera is still locked on the splash, not back on the torso.
        Assert.Equal(splash, Scene.Get<CamScript>().followObject);
    }

    [Fact]
    public void EnteringAFloorSendsTheOtherOneAheadWithItsObstaclesReshuffled()
    {
        GameManagerScript game = Scene.Load();
        SpawnerScript spawner = Scene.Get<SpawnerScript>();
        // Moving the torso to x = 200 and stepping one frame is enough to move the first floor
        // ahead to 362.394.
        game.shotObject.transform.position = new Vector3(200f, 0f, 0f);
        Engine.Frame();
        Assert.Equal(362.394f, spawner.floorObject1.transform.position.x, 2);
        BounceObjectScript[] moved = Object.FindObjectsOfType<BounceObjectScript>().Where(o => o._transform.position.x > 362f).ToArray();
        // The moved floor carries 18 ground obstacles of types 0 to 3 below y = 0, plus only
        // type-4 objects, and the first of them starts 10 units past the floor, at 372.394.
        Assert.Equal(18, moved.Count(o => o.type <= 3 && o._transform.position.y < 0f));
        Assert.All(moved, o => Assert.True(o.type == 4 || o.type <= 3));
        Assert.Equal(372.394f, moved.Min(o => o._transform.position.x), 2);
    }

    [Fact]
    public void EachObstacleGivesItsOwnKickOnce()
    {
        GameManagerScript game = Scene.Load();
        Rigidbody2D body = game.shotObject.rigidbody2D;
        BounceObjectScript obstacle = Object.FindObjectsOfType<BounceObjectScript>().First(o => o._transform.position.y < 0f);
        float x = obstacle._transform.position.x;
        // Clearing isKinematic lets physics move the body and bounce it off the obstacle without
        // any launch.
        body.isKinematic = false;
        foreach (int type in new[] { 1, 2, 3, 0 })
        {
            obstacle.gameObject.SetActive(true);
            obstacle.type = type;
            // Each pass reuses the same obstacle: it is turned back on, given the next type and
            // refreshed before the body is dropped onto it at -5 y.
            obstacle.refreshObject();
            game.shotObject.transform.position = new Vector3(x, 0f, 0f);
            body.velocity = new Vector2(0f, -5f);
            int gold = game.gold;
            // The 100-frame cap ends the loop if the obstacle never reacts, so the next assertion
            // fails instead of the test hanging.
            for (int i = 0; i < 100 && obstacle.gameObject.activeSelf; i++) Engine.Frame();
            Assert.False(obstacle.gameObject.activeSelf);
            if (type == 1)
            {
                // Only type 1 pays gold, 5 to 9, and its floating damage label shows that same
                // gain; the other types pay nothing and kick much harder upward, at 70 to 120.
                Assert.InRange(game.gold - gold, 5, 9);
                Assert.InRange(body.velocity.y, 29f, 40f);
                Assert.Equal((game.gold - gold).ToString(), GameObject.Find("damageLabel(Clone)").GetComponent<dfLabel>().Text);
            }
            else
            {
                Assert.Equal(gold, game.gold);
                Assert.InRange(body.velocity.y, 70f, 120f);
            }
        }
        body.velocity = new Vector2(10f, -1f);
        // A body placed low near the start while moving right and slightly down reaches the ground
        // within 0.1 s and starts the ground-hit particles.
        game.shotObject.transform.position = new Vector3(3f, -4.1f, 0f);
        Engine.Run(0.1f);
        Assert.True(game.groundHit.particleSystem.isPlaying);
    }

    [Fact]
    public void TheEndOfARunSavesTheBestDistanceBanksTheGoldAndShowsTheDeathPanel()
    {
        GameManagerScript game = Scene.Load();
        Scene.Do("wait 0.9", "click shootButton");
        // RunToEnd waits up to 90 seconds, so a run that never stops shows up as a missing death
        // panel.
        Scene.RunToEnd(game);
        string screen = Scene.Do("show");
        Assert.Contains("panel deathPanel", screen);
        Assert.Contains("highScoreLabel: Best distance: " + game.distance + "m", screen);
        // Nothing was saved beforehand, so any distance beats the best and the new-best label
        // appears.
        Assert.Contains("highScoreChangeLabel: New best distance!", screen);
        Assert.Contains("killsLabel: Kills: 0", screen);
        Assert.Equal(game.distance, Load.LoadInt("hScore"));
        Assert.Equal(game.gold, Load.LoadInt("pGold"));
        // The submitted leaderboard score may already be higher from an earlier submission, hence
        // the at-least check.
        Assert.True(Singletone<GooglePlayManager>.instance.GetLeaderBoard("YOUR_LEADERBOARD_ID").score >= game.distance);
    }

    [Fact]
    public void ABodyStillFallingOrFlyingBackDoesNotEndTheRun()
    {
        // Fly leaves the torso held kinematic in mid-air, so the velocities set below are kept
        // exactly for each 0.1 s wait.
        GameManagerScript game = Scene.Fly();
        Rigidbody2D body = game.shotObject.rigidbody2D;
        body.velocity = new Vector2(0f, -3f);
        Scene.Do("wait 0.1");
        body.velocity = new Vector2(-3f, 0f);
        Scene.Do("wait 0.1");
        Assert.False(game.objectStopped);
        Assert.False(game.deathPanel.IsVisible);
    }

    [Fact]
    public void TheEndOfRunBlockRunsOnceAndKeepsABetterBestDistance()
    {
        // A seeded best of 100000 cannot be beaten, and the 100 seeded gold is the floor that the
        // banked total must reach.
        GameManagerScript game = Scene.Load(() => { Save.SaveInt("hScore", 100000); Save.SaveInt("pGold", 100); });
        Scene.Do("wait 0.9", "click shootButton");
        Scene.RunToEnd(game);
        int banked = Load.LoadInt("pGold");
        Assert.Equal(banked, game.gold);
        Assert.True(banked >= 100);
        // Five more seconds after the end must not bank the gold a second time or touch the best
        // distance.
        Scene.Do("wait 5");
        Assert.Equal(banked, Load.LoadInt("pGold"));
        Assert.Equal(100000, Load.LoadInt("hScore"));
        Assert.False(game.highScoreChangeLabel.IsVisible);
        Assert.Equal("Best distance: 100000m", game.highScoreLabel.Text);
    }

    [Fact]
    public void PauseFreezesTimeAndResumeRestartsItUnlessTheUpgradePanelIsOpen()
    {
        GameManagerScript game = Scene.Load();
        Scene.Do("click pauseButton");
        float now = Time.time;
        Scene.Do("wait 1");
        // At time scale 0, Time.time stays the same across the one-second wait.
        Assert.Equal(now, Time.time);
        Scene.Do("click resumeButton");
        Assert.Equal(1f, Time.timeScale);

        // With the upgrade panel open, resuming leaves time frozen at 0.
        game.guiScript.upgradePanel.IsVisible = true;
        Scene.Do("click pauseButton", "call GUIScript ResumeGame");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void RestartAndMenuReloadTheSceneInPlayOrMenuAndTheOtherMenuLevelIsNotHere()
    {
        GameManagerScript game = Scene.Load();
        Scene.Do("click pauseButton", "click restartButton", "wait 1.5");
        // A restart builds a new manager, so the reference held from before points to the old one.
        Assert.NotSame(game, Scene.Get<GameManagerScript>());
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Scene.Shown("gamePanel"));

        Scene.Do("call GUIScript LoadMainmenu", "wait 1.5");
        Assert.True(Scene.Shown("mainMenu"));

        Time.timeScale = 0f;
        // BackToMainMenu sets time back to 1 even though the level it asks for is missing and only
        // a message is printed.
        Assert.Contains("level StartMenu is not part of this project", Scene.Do("call GameManagerScript BackToMainMenu", "wait 0.1"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheOptionsSetMusicVolumeVibrationAndTheFpsLabelAndSayApplied()
    {
        GameManagerScript game = Scene.Load(() => Save.SaveBool("MenuState", true));
        Scene.Do("tap 170 90", "click vibrateBox", "click fpsBox", "click applyOptionsButton", "wait 0.1");
        // After these commands the music volume is 0.75, vibration is off, and the frame-rate
        // label is shown reading 50.
        Assert.Equal(0.75f, SoundManager.musicVolume, 3);
        Assert.False(game.vibrate);
        Assert.True(game.guiScript.fpsLabel.IsVisible);
        Assert.Equal("FPS: 50", game.guiScript.fpsLabel.Text);
        Assert.True(Scene.Shown("appliedText"));
        Scene.Do("wait 1.5");
        // The applied notice hides again within 1.5 s.
        Assert.False(Scene.Shown("appliedText"));
    }

    [Fact]
    public void ResetClearsTheSavesAndTheBestDistanceAndAddGoldAddsFiveHundred()
    {
        GameManagerScript game = Scene.Load(() => { Save.SaveBool("MenuState", true); Save.SaveInt("hScore", 80); });
        // Each click adds 500, so two clicks give 1000.
        Scene.Do("click +500_gold", "click +500_gold");
        Assert.Equal(1000, Load.LoadInt("pGold"));
        Scene.Do("click Reset_all");
        Assert.Equal(0, Load.LoadInt("pGold"));
        Assert.False(Load.LoadBool("MenuState"));

        Save.SaveInt("hScore", 80);
        Scene.Do("click Reset_best");
        Assert.Equal(0, Load.LoadInt("hScore"));
        // After Reset_best the label uses the Highscore format with two decimals, not the death
        // panel's Best distance wording.
        Assert.Equal("Highscore: 0.00m", game.highScoreLabel.Text);
    }

    [Fact]
    public void TheLeaderboardConnectsAndLoadsTheSubmittedScores()
    {
        GameManagerScript game = Scene.Load(() => Save.SaveBool("MenuState", true));
        game.highScore = 42;
        // Submitting first gives the leaderboard a score of at least 42 to load.
        game.guiScript.sumbitScore();
        string log = Scene.Do("click Leaderboard");
        // The log carries both the loaded notice and the leaderboard's own text.
        Assert.Contains("log: Scores loaded", log);
        Assert.Contains("log: " + Singletone<GooglePlayManager>.instance.GetLeaderBoard("YOUR_LEADERBOARD_ID"), log);
        Assert.True(Singletone<GooglePlayManager>.instance.GetLeaderBoard("YOUR_LEADERBOARD_ID").score >= 42);
    }
}
