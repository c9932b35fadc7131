/*
 * Builds the whole game scene in code: layer collision rules first, then the prefab objects that
 * scripts clone, then the live world, then the three GUI trees. Build hands each component direct
 * references to objects made earlier in the same method, so statements that read one object's
 * parts from another depend on their order. Load registers a level loader with Engine before the
 * first load, so a script that asks for GameScene again goes back through Build. The small helpers
 * make objects, colliders, sprites and controls, and Bind attaches an EventBinding that names a
 * public method to call when the control is clicked.
 */
using Thinksquirrel.Utilities;
using UnityEngine;

/// <summary>
/// The host's part: builds the scene GameScene out of the game's own classes, as the engine's scene
/// file would, with only what the scripts look up or are wired to. Art is blank placeholders. The
/// screen is 800 by 480 pixels; GUI rectangles are in pixels from the bottom left.
/// </summary>
public static class GameScene
{
    // Layers: the player's own shots stay off the player and the obstacles, enemies off the ground,
    // and the floor triggers only see the player.
    public const int Player = 8, PlayerShots = 9, Enemy = 10, Obstacles = 11, FloorTrigger = 12;

    // Loads the scene and answers the levels that the scripts ask for.
    public static void Load()
    {
        Engine.levelLoader = level =>
        {
            // Only GameScene can be loaded; any other name is printed and answered with false, and
            // the current scene stays as it is.
            if (level != "GameScene")
            {
                System.Console.WriteLine("level " + level + " is not part of this project");
                return false;
            }
            Engine.LoadScene(Build);
            return true;
        };
        Engine.LoadScene(Build);
    }

    static void Build()
    {
        // Each call turns off contact between a pair of layers, and the rules apply to every
        // object later put on those layers, including objects moved to a layer after being made.
        Physics2D.IgnoreLayerCollision(Player, PlayerShots);
        Physics2D.IgnoreLayerCollision(PlayerShots, PlayerShots);
        Physics2D.IgnoreLayerCollision(PlayerShots, Obstacles);
        Physics2D.IgnoreLayerCollision(Enemy, Enemy);
        Physics2D.IgnoreLayerCollision(Enemy, Obstacles);
        // Layer 0 is Unity's default layer, which every object from Make keeps unless a layer is
        // set below, so this covers the floors, seabed and water.
        Physics2D.IgnoreLayerCollision(Enemy, 0);
        // Layer 0 is in this list, so a floor segment's solid box, which stays on the default
        // layer, does not touch the trigger parented to it.
        foreach (int layer in new[] { 0, PlayerShots, Enemy, Obstacles, FloorTrigger })
        {
            Physics2D.IgnoreLayerCollision(FloorTrigger, layer);
        }

        // Prefabs
        Engine.buildingAssets = true;
        // The label object is the damage-text prefab: its DamageTextScript gets the dfLabel on the
        // same object, and this one Transform is later handed to both missiles, the bounce object,
        // the game manager and the torso script.
        Transform damageLabel = Make("damageLabel").transform;
        damageLabel.gameObject.AddComponent<DamageTextScript>().damageLabel = damageLabel.gameObject.AddComponent<dfLabel>();
        // Effect gives each of these a particle system that plays on awake plus a
        // CFX3_AutoStopLoopedEffect, so a copy of one starts its particles as it appears.
        Transform explosionGround = Effect("explosionGround"), explosionAir = Effect("explosionAir");
        Transform smallExplosion = Effect("smallExplosion"), splash = Effect("splash"), fireballHit = Effect("fireballHitAir");
        Transform hitEffect = Effect("hitEffect"), pickupLight = Effect("pickupLight");

        // Shot puts each template on PlayerShots with a gravity scale of 0, and the last argument
        // makes the box a trigger, so the bullets, the player missile and the ray report overlaps
        // instead of colliding.
        Transform bullet = Shot("bullet", 0.3f, 0.1f, true);
        bullet.gameObject.AddComponent<BulletScript>();
        Transform droneBullet = Shot("droneBullet", 0.3f, 0.1f, true);
        droneBullet.gameObject.AddComponent<BulletScript>();
        Transform playerMissle = Shot("playerMissle", 0.6f, 0.3f, true);
        playerMissle.gameObject.AddComponent<PlayerMissleScript>().damageLabel = damageLabel;
        Transform fireball = Shot("fireball", 0.8f, 0.8f, false);
        fireball.gameObject.AddComponent<FireballScript>().fireballHitAir = fireballHit;
        // The ray is a long thin box, 3 by 0.3, told apart by its tag, and it is the only
        // BulletScript here whose projectileSpeed is set, to 40.
        Transform ray = Shot("ray", 3f, 0.3f, true);
        ray.gameObject.tag = "ray";
        ray.gameObject.AddComponent<BulletScript>().projectileSpeed = 40f;
        // A 1 by 40 trigger strip on the PlayerShots layer with no Rigidbody2D, which ShootScript
        // receives as its electricLayer.
        Transform electricLayer = Make("electricLayer").transform;
        electricLayer.gameObject.tag = "electricLayer";
        electricLayer.gameObject.layer = PlayerShots;
        Box(electricLayer.gameObject, 1f, 40f, true);

        // The enemy missile starts from the same Shot template and is then moved to the Enemy
        // layer, so the Enemy rules hold for it instead: it passes through other enemies,
        // obstacles and the default layer.
        Transform enemyMissle = Shot("enemyMissle", 0.6f, 0.3f, false);
        enemyMissle.gameObject.tag = "flyingEnemyProjectile";
        enemyMissle.gameObject.layer = Enemy;
        MissleScript missle = enemyMissle.gameObject.AddComponent<MissleScript>();
        missle.damageLabel = damageLabel;
        missle.explosionEffect = explosionAir;

        // The drone has a solid 0.8 by 0.8 box on PlayerShots, so by the rules above it does not
        // touch the player, the obstacles or other player shots.
        Transform drone = Shot("playerDrone", 0.8f, 0.8f, false);
        PlayerDroneScript droneScript = drone.gameObject.AddComponent<PlayerDroneScript>();
        // The sparks child has playOnAwake set but is made inactive straight away.
        droneScript.sparksParticles = Make("sparks", drone, 0f, 0f);
        droneScript.sparksParticles.AddComponent<ParticleSystem>().playOnAwake = true;
        droneScript.sparksParticles.SetActive(false);
        droneScript.smallExplosion = smallExplosion;
        PlayerDroneShootScript droneShoot = drone.gameObject.AddComponent<PlayerDroneShootScript>();
        droneShoot.bullet = droneBullet;
        // The drone sits at the origin, so the world position given to Make puts the shoot
        // position 0.5 to the drone's right.
        droneShoot.shootPosition = Make("droneShootPosition", drone, 0.5f, 0f).transform;
        droneShoot.shootEffect = drone.gameObject.AddComponent<ParticleSystem>();

        // The bounce object goes to the spawner as a template; on the Obstacles layer it is passed
        // through by player shots and enemies, and its BoxCollider2D keeps its default size.
        GameObject bounceObject = Make("bounceObject");
        bounceObject.layer = Obstacles;
        bounceObject.AddComponent<SpriteRenderer>();
        bounceObject.AddComponent<BoxCollider2D>();
        BounceObjectScript bounce = bounceObject.AddComponent<BounceObjectScript>();
        bounce.pickupLight = pickupLight;
        bounce.explosionObjectGround = explosionGround;
        bounce.explosionObjectAir = explosionAir;
        bounce.damageLabel = damageLabel;

        GameObject backgroundPlane = Make("backgroundPlane");
        // The plane and the balloon share the same BackgroundPlaneMove script and are both handed
        // to the game manager.
        backgroundPlane.AddComponent<BackgroundPlaneMove>();
        GameObject backgroundBloon = Make("backgroundBloon");
        backgroundBloon.AddComponent<BackgroundPlaneMove>();
        Engine.buildingAssets = false;

        // The world
        GameObject managerObject = Make("GameManager");
        // The game manager, player stats, GUI and menu components all live on this one tagged
        // object and hold references to each other, set below.
        managerObject.tag = "GameManager";
        GameManagerScript game = managerObject.AddComponent<GameManagerScript>();
        PlayerStats stats = managerObject.AddComponent<PlayerStats>();
        GUIScript gui = managerObject.AddComponent<GUIScript>();
        MenuManager menu = managerObject.AddComponent<MenuManager>();
        AndroidAdMobBanner banner = Make("adBanner").AddComponent<AndroidAdMobBanner>();
        game.faderPrefab = Make("screenFader").AddComponent<DefaultScreenFader>();
        game.bottomBanner = menu.bottomBanner = banner;
        game.backgroundPlane = backgroundPlane;
        game.backgroundBloon = backgroundBloon;
        game.damageLabelPrefab = damageLabel;
        game.normalSprite = Sprite("normal");
        game.crateSprite = Sprite("crate");
        game.mineSprite = Sprite("mine");
        game.barrelSprite = Sprite("barrel");
        game.airMineSprite = Sprite("airMine");
        // Unlike the Effect templates, these two particle objects get no playOnAwake setting and
        // no stop component.
        game.groundHit = Make("groundHit");
        game.groundHit.AddComponent<ParticleSystem>();
        game.nudgeEffect = Make("nudgeEffect");
        game.nudgeEffect.AddComponent<ParticleSystem>();
        game.guiScript = gui;
        game.menuManager = menu;
        gui.gameScript = game;
        gui.menuManager = menu;

        GameObject cameraObject = Make("Main Camera", null, -65f, 1.1f);
        cameraObject.tag = "MainCamera";
        // Make leaves the camera at z 0; moving it to z -10 puts the sprites at z 0 ten units in
        // front of it.
        cameraObject.transform.position = new Vector3(-65f, 1.1f, -10f);
        Camera camera = cameraObject.AddComponent<Camera>();
        CameraShake shake = cameraObject.AddComponent<CameraShake>();
        CamScript cam = cameraObject.AddComponent<CamScript>();
        cam.menuManager = menu;
        cam.menuFollowPoint = Make("menuFollowPoint").transform;
        // The menu follow point is placed exactly at the camera's start position.
        cam.menuFollowPoint.position = new Vector3(-65f, 1.1f, -10f);
        game.mainCamera = cameraObject.transform;

        GameObject ship = Make("ship", null, -30f, -4f);
        ShipTilt tilt = ship.AddComponent<ShipTilt>();
        GameObject pivot = Make("cannonPivot", ship.transform, -30f, -3f);
        GameObject cannonObject = Make("cannon", pivot.transform, -30f, -3f);
        // Euler z of -45 turns the cannon 45 degrees clockwise, so its right axis points down and
        // to the right.
        cannonObject.transform.rotation = Quaternion.Euler(0f, 0f, -45f);
        Cannon cannon = cannonObject.AddComponent<Cannon>();
        cannon.smokePuffs = Make("smokePuffs", cannonObject.transform, -29f, -2f);
        cannon.smokePuffs.AddComponent<ParticleSystem>();
        cannon.cannonPivot = pivot.transform;
        cannon.shipTiltScript = tilt;
        cannon.gameScript = game;
        cannon.guiScript = gui;
        cannon.camShake = shake;
        cannon.camScript = cam;
        // The same Cannon instance is shared by the ship tilt, the game manager and the GUI.
        tilt.cannonScript = game.cannonScript = gui.cannonScript = cannon;

        // The ragdoll: the torso flies, the limbs ride on it.
        GameObject torso = Make("personTorso", null, -30f, -2f);
        torso.tag = "shotObject";
        torso.layer = Player;
        Rigidbody2D torsoBody = torso.AddComponent<Rigidbody2D>();
        // A kinematic body ignores gravity and drag, so the gravity scale of 2 and drag of 0.5
        // only act once a script turns isKinematic off.
        torsoBody.isKinematic = true;
        torsoBody.gravityScale = 2f;
        torsoBody.drag = 0.5f;
        Box(torso, 0.8f, 1.2f, false);
        SpriteRenderer torsoSprite = torso.AddComponent<SpriteRenderer>();
        // The torso is the object the cannon fires and the one the camera follows.
        game.shotObject = cannon.shotObject = torso;
        cam.followObject = torso.transform;
        // Limb adds its offsets to the torso's world position; with the torso at (-30, -2), the
        // head lands at (-30, -1.1).
        game.headObject = Limb("head", torso, 0f, 0.9f);
        game.topArm1 = Limb("topArm1", torso, 0.4f, 0.4f);
        game.bottomArm1 = Limb("bottomArm1", torso, 0.4f, 0f);
        game.hand1 = Limb("hand1", torso, 0.4f, -0.3f);
        game.topArm2 = Limb("topArm2", torso, -0.4f, 0.4f);
        game.bottomArm2 = Limb("bottomArm2", torso, -0.4f, 0f);
        game.hand2 = Limb("hand2", torso, -0.4f, -0.3f);
        game.topLeg1 = Limb("topLeg1", torso, 0.2f, -0.9f);
        game.bottomLeg1 = Limb("bottomLeg1", torso, 0.2f, -1.4f);
        game.foot1 = Limb("foot1", torso, 0.2f, -1.8f);
        game.topLeg2 = Limb("topLeg2", torso, -0.2f, -0.9f);
        game.bottomLeg2 = Limb("bottomLeg2", torso, -0.2f, -1.4f);
        game.foot2 = Limb("foot2", torso, -0.2f, -1.8f);
        GameObject dreadLocks = Make("dreadLocks", game.headObject.transform, 0f, 0.3f);
        dreadLocks.SetActive(false);

        GameObject arm = Make("shootArm", torso.transform, 0.4f, 0.4f);
        arm.tag = "shootArm";
        ShootScript shoot = arm.AddComponent<ShootScript>();
        shoot.shootPoint = Make("shootPoint", arm.transform, 0.4f, -0.6f).transform;
        shoot.shootPoint2 = Make("shootPoint2", arm.transform, 0.4f, -0.6f).transform;
        shoot.shootPoint3 = Make("shootPoint3", arm.transform, 0.4f, -0.6f).transform;
        // A shot flies along its right axis; the points turn that axis down the arm, toward the tap.
        shoot.shootPoint.localRotation = Quaternion.Euler(0f, 0f, -90f);
        // The second and third points sit 10 degrees either side of the first, so the three
        // directions span 20 degrees.
        shoot.shootPoint2.localRotation = Quaternion.Euler(0f, 0f, -80f);
        shoot.shootPoint3.localRotation = Quaternion.Euler(0f, 0f, -100f);
        shoot.gunFlashFX = Make("gunFlash", arm.transform, 0.4f, -0.6f);
        shoot.gunFlashFX.AddComponent<ParticleSystem>();
        shoot.gun1 = Make("gun1", arm.transform, 0.4f, -0.4f).AddComponent<SpriteRenderer>();
        shoot.gun1rig = Make("gun1rig", arm.transform, 0.4f, -0.4f).AddComponent<SpriteRenderer>();
        shoot.straightArm1 = Make("straightArm1", arm.transform, 0.4f, 0f).AddComponent<SpriteRenderer>();
        shoot.fireballonhandObject = Make("fireballOnHand", arm.transform, 0.4f, -0.4f);
        shoot.fireballonhandObject.SetActive(false);
        // These renderers are read back from the limbs made above, so each limb must already carry
        // its SpriteRenderer; RastaMode reuses the same six below.
        shoot.topArm1 = game.topArm1.GetComponent<SpriteRenderer>();
        shoot.bottomArm1 = game.bottomArm1.GetComponent<SpriteRenderer>();
        shoot.hand1 = game.hand1.GetComponent<SpriteRenderer>();
        shoot.topArm2 = game.topArm2.GetComponent<SpriteRenderer>();
        shoot.bottomArm2 = game.bottomArm2.GetComponent<SpriteRenderer>();
        shoot.hand2 = game.hand2.GetComponent<SpriteRenderer>();
        shoot.deagleSprite = Sprite("deagle");
        shoot.uziSprite = Sprite("uzi");
        shoot.shotgunSprite = Sprite("shotgun");
        shoot.gameScript = game;
        shoot.cannonScript = cannon;
        shoot.guiScript = gui;
        shoot.cameraObject = camera;
        shoot.torso = torso;
        shoot.bulletObject = bullet;
        shoot.missleObject = playerMissle;
        shoot.fireballObject = fireball;
        shoot.electricLayer = electricLayer;
        shoot.rayObject = ray;
        shoot.hitEffect1 = hitEffect.gameObject;
        // The shield is a solid 3 by 3 box on PlayerShots, made inactive, and not parented to the
        // torso.
        GameObject shield = Make("fireShield");
        shield.tag = "fireShield";
        shield.layer = PlayerShots;
        Box(shield, 3f, 3f, false);
        shield.SetActive(false);
        shoot.fireShieldPivot = shield.transform;
        menu.shootScript = shoot;

        GameObject playerObject = Make("Player");
        playerObject.tag = "Player";
        PlayerScript player = playerObject.AddComponent<PlayerScript>();
        player.camShake = shake;
        player.playerTorso = torsoBody;
        player.shootScript = shoot;
        player.playerDrone = drone;
        GameObject ring = Make("pushRing");
        ring.layer = PlayerShots;
        // A zero x and y scale shrinks the ring's 1 by 1 box to nothing until a script scales it
        // up; it also starts inactive.
        ring.transform.localScale = new Vector3(0f, 0f, 1f);
        Box(ring, 1f, 1f, false);
        player.pushRing = ring.transform;
        player.pushRingScript = ring.AddComponent<PushRingScript>();
        ring.SetActive(false);
        shoot.playerScript = game.playerScript = player;

        // RastaMode holds both sets of sprites by reference, the ras ones and the plain ones, and
        // swaps the renderers between them.
        RastaMode rasta = playerObject.AddComponent<RastaMode>();
        rasta.dreadLocks = dreadLocks;
        rasta.torso = torsoSprite;
        rasta.head = game.headObject.GetComponent<SpriteRenderer>();
        rasta.topArm1 = shoot.topArm1;
        rasta.bottomArm1 = shoot.bottomArm1;
        rasta.hand1 = shoot.hand1;
        rasta.topArm2 = shoot.topArm2;
        rasta.bottomArm2 = shoot.bottomArm2;
        rasta.hand2 = shoot.hand2;
        rasta.pointArm = shoot.straightArm1;
        rasta.rasHead = Sprite("rasHead");
        rasta.rasHand = Sprite("rasHand");
        rasta.rasTorso = Sprite("rasTorso");
        rasta.rasTopArm = Sprite("rasTopArm");
        rasta.rasBottomArm = Sprite("rasBottomArm");
        rasta.rasPointArm = Sprite("rasPointArm");
        rasta.Head = Sprite("head");
        rasta.Hand = Sprite("hand");
        rasta.Torso = Sprite("torso");
        rasta.TopArm = Sprite("topArm");
        rasta.BottomArm = Sprite("bottomArm");
        rasta.PointArm = Sprite("pointArm");
        // Only the torso is given a starting sprite here; Program.Show prints this renderer's
        // sprite as the skin.
        torsoSprite.sprite = rasta.Torso;

        ShotObjectScript shotObjectScript = torso.AddComponent<ShotObjectScript>();
        shotObjectScript.gameScript = game;
        shotObjectScript.camShake = shake;
        shotObjectScript.hitEffect = hitEffect;
        shotObjectScript.playerScript = player;
        shotObjectScript.damageLabel = damageLabel;

        // Two floor segments that leapfrog, each with a tall trigger that only the player enters; the
        // sea bed lies under the water between the ship and the first segment.
        SpawnerScript spawner = Make("spawner").AddComponent<SpawnerScript>();
        spawner.obsticleContainer = Make("obstacles").transform;
        spawner.bounceObject = bounceObject;
        // Floor offsets each box by about half its width, so floor1 spans x from 0 to about 181.2
        // and floor2, placed at 181.197, starts where floor1 ends; the out argument fills the
        // matching trigger field in the same call.
        spawner.floorObject1 = Floor("floor1", 0f, game, spawner, out spawner.floorTrigger1);
        spawner.floorObject2 = Floor("floor2", 181.197f, game, spawner, out spawner.floorTrigger2);
        game.spawnerScript = spawner;
        // A 100 wide box centred at x -50 runs from -100 to 0, ending where floor1 begins; the
        // water trigger above it covers y from -4.9 to -4.3.
        GameObject seabed = Make("seabed", null, -50f, -5f);
        Box(seabed, 100f, 0.4f, false);
        GameObject water = Make("water", null, -50f, -4.6f);
        Box(water, 100f, 0.6f, true);
        WaterScript waterScript = water.AddComponent<WaterScript>();
        waterScript.splashEffect = splash;
        waterScript.camScript = cam;
        waterScript.ObjectToDestroy = seabed;
        Make("menuPatch", null, -60f, 0f).AddComponent<MenuPatch>();

        GameObject airSpawner = Make("airSpawner");
        airSpawner.tag = "AirSpawner";
        airSpawner.AddComponent<AirSpawnerScript>().enemyMissle = enemyMissle;
        game.airSpawner = airSpawner.transform;

        // Zombies stand at x 40, 80 and 120; at y -4.2 a 1.2 tall box has its bottom at -4.8, the
        // top of the floor box centred at -5 with height 0.4.
        for (int i = 1; i <= 3; i++)
        {
            GameObject zombie = Make("zombie" + i, null, 40f * i, -4.2f);
            zombie.tag = "enemy";
            zombie.layer = Enemy;
            zombie.AddComponent<Rigidbody2D>().isKinematic = true;
            Box(zombie, 0.8f, 1.2f, false);
            zombie.AddComponent<ZombieScript>().boneAnim = zombie.AddComponent<SmoothMoves.BoneAnimation>();
        }

        // The GUI
        shoot.guiManager = Make("GUI Root").AddComponent<dfGUIManager>();

        // The game panel fills the 800 by 480 screen but starts hidden, so the game opens on the
        // main menu built below.
        dfPanel gamePanel = Panel("gamePanel", null, 0, 0, 800, 480);
        gamePanel.IsVisible = false;
        Transform g = gamePanel.transform;
        // The open screen behind the in-game controls: a tap here fires.
        gui.powerButton1 = Control<dfButton>("tapArea", g, 0, 0, 800, 480);
        // Each button calls the named public method on its target by reflection when clicked, so a
        // method name that is misspelled shows up only at the first click.
        gui.shootButton = Button("shootButton", g, "Fire!", 680, 20, 100, 60, cannon, "ShootObject");
        gui.rotateUpButton = Button("rotateUpButton", g, "Up", 20, 100, 60, 60, cannon, "RotateCannonUp");
        gui.rotateDownButton = Button("rotateDownButton", g, "Down", 20, 20, 60, 60, cannon, "RotateCannonDown");
        gui.powerBar = Control<dfProgressBar>("powerBar", g, 100, 20, 300, 20);
        // The power bar's maximum is 150, and the level bar below has a maximum of 2.
        gui.powerBar.MaxValue = 150f;
        Button("pauseButton", g, "Pause", 740, 430, 60, 50, gui, "PauseGame");
        gui.resumeButton = Button("resumeButton", g, "Resume", 660, 430, 70, 50, gui, "ResumeGame");
        Button("restartButton", g, "Restart", 580, 430, 70, 50, gui, "ResetGame");
        game.powerupButtons = new PowerButtonScript[3];
        for (int i = 1; i <= 3; i++)
        {
            // With i from 1 to 3 the buttons sit at x 210, 320 and 430, each 100 wide, leaving
            // 10-pixel gaps.
            dfButton powerButton = Control<dfButton>("powerButton" + i, g, 100 + 110 * i, 20, 100, 60);
            PowerButtonScript powerScript = powerButton.gameObject.AddComponent<PowerButtonScript>();
            powerScript.buttonScript = powerButton;
            powerScript.shootScript = shoot;
        }
        // Labels made with empty text are skipped by Program.Show and cannot be found by their
        // text until a script fills them.
        game.distanceLabel = Label("distanceLabel", g, "", 20, 440);
        cam.heightLabel = Label("heightLabel", g, "", 20, 410);
        game.midMessage = Label("midMessage", g, "", 300, 300);
        game.midMessage.IsVisible = false;
        game.manaDecreaseMessage = Label("manaDecreaseMessage", g, "", 300, 270);
        game.comboLabel = Label("comboLabel", g, "", 300, 240);
        game.threadUpdateLabel = Label("threadUpdateLabel", g, "", 700, 400);
        shoot.shieldHealthLabel = Label("shieldHealthLabel", g, "", 20, 380);
        shoot.shieldHealthLabel.IsVisible = false;
        gui.fpsLabel = Label("fpsLabel", g, "", 700, 370);
        gui.fpsLabel.IsVisible = false;
        player.levelLabel = Label("levelLabel", g, "Level 1", 200, 440);
        player.healthBar = Control<dfProgressBar>("healthBar", g, 300, 450, 150, 15);
        player.manaBar = Control<dfProgressBar>("manaBar", g, 300, 430, 150, 15);
        player.levelBrogressBar = Control<dfProgressBar>("levelProgressBar", g, 470, 450, 100, 15);
        player.levelBrogressBar.MaxValue = 2f;

        // A 400 by 280 panel at (200, 100) is centred on the 800 by 480 screen, its middle at
        // (400, 240).
        game.deathPanel = Panel("deathPanel", null, 200, 100, 400, 280);
        game.deathPanel.IsVisible = false;
        Transform d = game.deathPanel.transform;
        gui.endMessageLabel = Label("endMessageLabel", d, "Run over", 220, 340);
        gui.killsLabel = Label("killsLabel", d, "", 220, 310);
        game.highScoreLabel = Label("highScoreLabel", d, "", 220, 280);
        game.highScoreChangeLabel = Label("highScoreChangeLabel", d, "New best distance!", 220, 250);
        game.highScoreChangeLabel.IsVisible = false;
        game.goldOverallLabel = Label("goldOverallLabel", d, "", 220, 220);
        gui.menuButton = Button("menuButton", d, "Menu", 220, 120, 100, 50, gui, "LoadMainmenu");
        // Play again and the in-game Restart button both call the same ResetGame method.
        Button("playAgainButton", d, "Play again", 480, 120, 100, 50, gui, "ResetGame");

        gui.upgradePanel = player.upgradePanel = Panel("upgradePanel", null, 100, 100, 600, 280);
        gui.upgradePanel.IsVisible = false;
        for (int i = 0; i < 3; i++)
        {
            // The three cards sit at x 120, 310 and 500, each 170 wide; their text labels are
            // inset 5 pixels and 160 wide.
            dfButton choice = Control<dfButton>("upgrade" + (i + 1), gui.upgradePanel.transform, 120 + 190 * i, 120, 170, 240);
            UpgradePanelScript upgrade = choice.gameObject.AddComponent<UpgradePanelScript>();
            upgrade.upgradeTextLabel = Label("upgradeText" + (i + 1), choice.transform, "", 125 + 190 * i, 200, 160, 100);
            upgrade.playerScript = player;
            upgrade.shootScript = shoot;
            // The whole card is the clickable control, and it calls applyUpgrade on its own
            // UpgradePanelScript.
            Bind(choice, upgrade, "applyUpgrade");
            // player.panels is written at indexes 0 to 2 without being allocated here, so
            // PlayerScript must already hold an array of at least three.
            player.panels[i] = upgrade;
        }

        // The main menu with its shop and options
        dfPanel mainMenu = Panel("mainMenu", null, 0, 0, 800, 480);
        menu.mainMenu = mainMenu;
        menu.gamePanel = gamePanel;
        cannon.menuPanel = mainMenu.gameObject;
        Transform m = mainMenu.transform;
        Button("playButton", m, "Play", 320, 400, 160, 60, menu, "playGame");
        stats.goldLabel = Label("goldLabel", m, "", 20, 440);
        // The component is added to the label itself and then given that same label back, which
        // starts hidden.
        AppliedText applied = Label("appliedText", m, "Applied!", 340, 360).gameObject.AddComponent<AppliedText>();
        applied.appliedText = applied.GetComponent<dfLabel>();
        applied.appliedText.IsVisible = false;

        stats.scrollPanel = Panel("powerBoard", m, 20, 220, 380, 120).transform;
        dfButton powerContainer = Control<dfButton>("powerContainer", stats.scrollPanel, 20, 280, 100, 50);
        PowerDrag container = powerContainer.gameObject.AddComponent<PowerDrag>();
        container.powerContainer = true;
        container.playerMain = stats;
        // The weapon container also has a control named unlockButton, so a command that clicks one
        // has to name it by a path through its parent.
        container.unlockButton = Button("unlockButton", powerContainer.transform, "Unlock", 20, 260, 50, 20, container, "unlockPanelMethod");
        Button("infoButton", powerContainer.transform, "Info", 70, 260, 50, 20, container, "infoPanelMethod");
        container.costLabel = Label("costLabel", powerContainer.transform, "", 20, 240);
        stats.powerContainer = powerContainer.transform;
        PowerDrag[] slots = new PowerDrag[3];
        for (int i = 0; i < 3; i++)
        {
            slots[i] = Control<dfButton>("powerSlot" + (i + 1), m, 20 + 110 * i, 150, 100, 50).gameObject.AddComponent<PowerDrag>();
            slots[i].playerMain = stats;
        }
        stats.powerSlot1 = slots[0];
        stats.powerSlot2 = slots[1];
        stats.powerSlot3 = slots[2];
        // Bind adds a second EventBinding to the Apply button, so it carries two bindings:
        // ApplyPowerBar on the stats and appliedTextVis on the label.
        Bind(Button("applyPowerBarButton", m, "Apply", 350, 150, 60, 50, stats, "ApplyPowerBar"), applied, "appliedTextVis");

        dfPanel unlockPanel = Panel("unlockPanel", m, 200, 150, 400, 200);
        unlockPanel.IsVisible = false;
        UnlockPanelScript unlock = unlockPanel.gameObject.AddComponent<UnlockPanelScript>();
        unlock.playerMain = stats;
        unlock.insufficientFundsLabel = Label("insufficientFundsLabel", unlockPanel.transform, "Not enough gold!", 220, 200);
        Button("unlockYesButton", unlockPanel.transform, "Yes", 220, 160, 80, 40, unlock, "unlockPower");
        container.unlockPanel = unlockPanel;
        container.unlockPanelText = Label("unlockPanelText", unlockPanel.transform, "", 220, 300);
        container.unlockScript = unlock;

        dfPanel infoPanel = Panel("infoPanel", m, 200, 150, 400, 200);
        infoPanel.IsVisible = false;
        InfoPanelScript info = infoPanel.gameObject.AddComponent<InfoPanelScript>();
        info.infoTextBox = Label("infoText", infoPanel.transform, "", 220, 250);
        container.infoPanel = infoPanel;
        container.infoPanelScript = info;

        stats.weaponsScrollPanel = Panel("weaponBoard", m, 420, 220, 360, 120).transform;
        dfButton weaponButton = Control<dfButton>("weaponContainer", stats.weaponsScrollPanel, 430, 280, 100, 50);
        WeaponCont weapon = weaponButton.gameObject.AddComponent<WeaponCont>();
        weapon.playerMain = stats;
        weapon.currentButton = weaponButton;
        weapon.unlockButton = Button("unlockButton", weaponButton.transform, "Unlock", 430, 260, 50, 20, weapon, "unlockPanelMethod");
        weapon.setButton = Button("setButton", weaponButton.transform, "Set", 480, 260, 50, 20, weapon, "SetAsCurrent");
        weapon.costLabel = Label("costLabel", weaponButton.transform, "", 430, 240);
        stats.weaponContainer = weaponButton.transform;
        dfPanel weaponUnlockPanel = Panel("weaponUnlockPanel", m, 200, 150, 400, 200);
        weaponUnlockPanel.IsVisible = false;
        WeaponUnlockPanel weaponUnlock = weaponUnlockPanel.gameObject.AddComponent<WeaponUnlockPanel>();
        weaponUnlock.playerMain = stats;
        weaponUnlock.insufficientFundsLabel = Label("weaponFundsLabel", weaponUnlockPanel.transform, "Not enough gold!", 220, 200);
        // This Yes button calls a method of the same name as the power unlock's, unlockPower, but
        // on the WeaponUnlockPanel.
        Button("weaponUnlockYesButton", weaponUnlockPanel.transform, "Yes", 220, 160, 80, 40, weaponUnlock, "unlockPower");
        weapon.unlockPanel = weaponUnlockPanel;
        weapon.unlockPanelText = Label("weaponUnlockText", weaponUnlockPanel.transform, "", 220, 300);
        weapon.unlockScript = weaponUnlock;

        gui.musicVolumeSlider = Control<dfSlider>("musicVolumeSlider", m, 20, 80, 200, 20);
        // The sliders start at 0.65 for music and 0.45 for effects, and vibration starts checked.
        gui.musicVolumeSlider.Value = 0.65f;
        gui.sfxVolumeSlider = Control<dfSlider>("sfxVolumeSlider", m, 20, 50, 200, 20);
        gui.sfxVolumeSlider.Value = 0.45f;
        gui.vibrateBox = Control<dfCheckbox>("vibrateBox", m, 240, 80, 20, 20);
        gui.vibrateBox.IsChecked = true;
        gui.fpsBox = Control<dfCheckbox>("fpsBox", m, 240, 50, 20, 20);
        Bind(Button("applyOptionsButton", m, "Apply", 280, 50, 60, 50, gui, "applyOptionsSettings"), applied, "appliedTextVis");
        Button("resetAllButton", m, "Reset all", 420, 20, 80, 40, gui, "resetAll");
        Button("resetHighScoreButton", m, "Reset best", 510, 20, 80, 40, game, "ResetHighScores");
        Button("addGoldButton", m, "+500 gold", 600, 20, 80, 40, gui, "addGold");
        Button("leaderboardButton", m, "Leaderboard", 690, 20, 100, 40, gui, "ShowleaderBoard");
    }

    static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0f);
        // Unity keeps an object's world position when its parent is set, and the position is set
        // first, so x and y are world coordinates, not offsets from the parent.
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static Sprite Sprite(string name)
    {
        // The sprite carries nothing but its name, and scripts swap these by reference.
        Sprite sprite = new Sprite();
        sprite.name = name;
        return sprite;
    }

    static GameObject Limb(string name, GameObject torso, float x, float y)
    {
        GameObject limb = Make(name, torso.transform, torso.transform.position.x + x, torso.transform.position.y + y);
        // Limbs get a kinematic body and a renderer but no collider, and they ride on the torso as
        // its children.
        limb.AddComponent<Rigidbody2D>().isKinematic = true;
        limb.AddComponent<SpriteRenderer>();
        return limb;
    }

    // A flying prefab: a body that gravity leaves alone and a box, on the player's shots layer.
    static Transform Shot(string name, float width, float height, bool trigger)
    {
        GameObject go = Make(name);
        go.layer = PlayerShots;
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box(go, width, height, trigger);
        return go.transform;
    }

    static Transform Effect(string name)
    {
        GameObject go = Make(name);
        go.AddComponent<ParticleSystem>().playOnAwake = true;
        // CFX3_AutoStopLoopedEffect goes on every effect template, next to a particle system that
        // plays on awake.
        go.AddComponent<CFX3_AutoStopLoopedEffect>();
        return go.transform;
    }

    static GameObject Floor(string name, float x, GameManagerScript game, SpawnerScript spawner, out FloorTriggerScript trigger)
    {
        GameObject floor = Make(name, null, x, -5f);
        // The box centre is moved about half the width to the right, so the collider starts at the
        // object's x instead of being centred on it.
        Box(floor, 181.197f, 0.4f, false).center = new Vector2(90.6f, 0f);
        floor.AddComponent<GroundScript>().gameScript = game;
        GameObject triggerObject = Make(name + "Trigger", floor.transform, x, -5f);
        triggerObject.layer = FloorTrigger;
        // A 1000 tall trigger centred on the floor reaches about 500 units above and below it, so
        // it still holds the player high in the air over its segment.
        Box(triggerObject, 181.197f, 1000f, true).center = new Vector2(90.6f, 0f);
        trigger = triggerObject.AddComponent<FloorTriggerScript>();
        trigger.spawnerScript = spawner;
        return floor;
    }

    static T Control<T>(string name, Transform parent, float x, float y, float width, float height) where T : dfControl, new()
    {
        // The control is only parented for its transform, and its position comes from ScreenRect
        // alone, in screen pixels from the bottom left.
        T control = Make(name, parent).AddComponent<T>();
        control.ScreenRect = new Rect(x, y, width, height);
        return control;
    }

    static dfPanel Panel(string name, Transform parent, float x, float y, float width, float height)
    {
        return Control<dfPanel>(name, parent, x, y, width, height);
    }

    static dfLabel Label(string name, Transform parent, string text, float x, float y, float width = 200, float height = 25)
    {
        dfLabel label = Control<dfLabel>(name, parent, x, y, width, height);
        label.Text = text;
        return label;
    }

    static dfButton Button(string name, Transform parent, string text, float x, float y, float width, float height, Component target, string method)
    {
        dfButton button = Control<dfButton>(name, parent, x, y, width, height);
        button.Text = text;
        Bind(button, target, method);
        return button;
    }

    /// <summary>
    /// The control is returned so that a Button call can be wrapped in Bind to give one control a
    /// second binding.
    /// </summary>
    static dfControl Bind(dfControl control, Component target, string method)
    {
        EventBinding binding = control.gameObject.AddComponent<EventBinding>();
        binding.target = target;
        binding.method = method;
        return control;
    }
}
