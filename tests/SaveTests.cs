/*
 * Builds two small scenes by hand rather than loading the game scene. One test checks that
 * unlocking a power spends gold and saves both pGold and the unlockedPowers array. The other
 * checks that the air spawner holds back its missiles until its wave delay has passed. Each test
 * creates its objects inside Engine.LoadScene, keeps references to the components it needs, and
 * then acts on them directly.
 */
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void UnlockingAPowerSavesGoldAndTheUnlockedArray()
    {
        // Prefs are cleared first, so the null check below proves that the unlock itself writes
        // the array.
        PlayerPrefs.DeleteAll();
        UnlockPanelScript unlock = null;
        Engine.LoadScene(() =>
        {
            PlayerStats stats = new GameObject("GameManager").AddComponent<PlayerStats>();
            stats.gold = 600;
            stats.powerCosts = new int[] { 0, 250, 550, 1000, 2000, 1750, 650 };
            stats.unlockedPowers = new bool[] { true, true, false, false, false, false, false };
            stats.goldLabel = new GameObject("goldLabel").AddComponent<dfLabel>();
            GameObject panel = new GameObject("unlockPanel");
            panel.AddComponent<dfPanel>();
            unlock = panel.AddComponent<UnlockPanelScript>();
            unlock.playerMain = stats;
            unlock.insufficientFundsLabel = new GameObject("fundsLabel").AddComponent<dfLabel>();
        });
        Assert.Null(Load.LoadBoolArray("unlockedPowers"));

        // Index 2 costs 550 in powerCosts, so 600 gold leaves 50, and the third entry of the array
        // turns true.
        unlock.currentPowerUnlock = 2;
        unlock.unlockPower();

        Assert.Equal(50, Load.LoadInt("pGold"));
        Assert.Equal(new bool[] { true, true, true, false, false, false, false }, Load.LoadBoolArray("unlockedPowers"));
    }

    [Fact]
    public void TheAirSpawnerSendsItsWaveOnlyOnceItsDelayHasPassed()
    {
        AirSpawnerScript spawner = null;
        Time.timeScale = 1f;
        Engine.LoadScene(() =>
        {
            Engine.buildingAssets = true;
            // The missile is built while buildingAssets is set, and the empty check below shows
            // that this template is not counted among the tagged objects the search finds.
            GameObject missle = new GameObject("enemyMissle");
            missle.tag = "flyingEnemyProjectile";
            Engine.buildingAssets = false;
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(25f, 0f, -10f);
            GameObject air = new GameObject("AirSpawner");
            air.tag = "AirSpawner";
            spawner = air.AddComponent<AirSpawnerScript>();
            spawner.enemyMissle = missle.transform;
            spawner.delayTimeBetweenWaves = 1f;
            new GameObject("backgroundPlane").AddComponent<BackgroundPlaneMove>();
        });

        // With a one-second delay, 0.9 s is enough to switch the spawner on but too early for a
        // wave; 0.2 s more passes the delay, and exactly one wave's worth of missiles appears.
        Engine.Run(0.9f);
        Assert.True(spawner.spawnerActive);
        Assert.Empty(GameObject.FindGameObjectsWithTag("flyingEnemyProjectile"));

        Engine.Run(0.2f);
        Assert.Equal(spawner.misslesPerWave, GameObject.FindGameObjectsWithTag("flyingEnemyProjectile").Length);
    }
}
