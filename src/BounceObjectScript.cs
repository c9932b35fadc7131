/*
 * Turns an obstacle into one of several kinds chosen by type, and launches the player when
 * something touches it while the game manager reports the player alive and objects not stopped.
 * refreshObject runs at the end of Start and can be called again by other code. It sets the
 * sprite, collider size, scale, ground height and trigger mode for the current type. Barrels and
 * air mines become triggers and are handled in OnTriggerEnter2D; ground, crate and ground-mine
 * objects stay solid and are handled in OnCollisionEnter2D. A handled hit hides the object, zeroes
 * the limbs' vertical speed for explosive kinds, sets a new random speed on the shot object and
 * plays shake, vibration, sound and effects.
 */
using UnityEngine;
using Thinksquirrel.Utilities;

public class BounceObjectScript : MonoBehaviour {

    public Transform _transform;

    private SpriteRenderer objectSprite;
    private BoxCollider2D objectBoxCollider;

    /// <summary>
    /// refreshObject also knows types 5 and 6, which it only deactivates; type 3 gets the same
    /// sprite, size and height as type 0.
    /// </summary>
    public int type;
    //0 = ground
    //1 = crate
    //2 = barrel
    //3 = ground mine
    //4 = air mine

    public int bouncePower = 120;

    public GameManagerScript gameScript;
    public CameraShake camShake;

    public Transform pickupLight;

    public Transform explosionObjectGround;
    public Transform explosionObjectAir;

    public Transform damageLabel;

    //rigidbody refs
    private Rigidbody2D playerRigidbody2D;
    /// <summary>
    /// Cached once in Start so resetPlayerPartVelocity needs no lookups on each hit.
    /// </summary>
    private Rigidbody2D headRigidbody2D;

    private Rigidbody2D topArm1Rigidbody2D;
    private Rigidbody2D bottomArm1Rigidbody2D;

    private Rigidbody2D topArm2Rigidbody2D;
    private Rigidbody2D bottomArm2Rigidbody2D;

    private Rigidbody2D topLeg1Rigidbody2D;
    private Rigidbody2D bottomLeg1Rigidbody2D;

    private Rigidbody2D topLeg2Rigidbody2D;
    private Rigidbody2D bottomLeg2Rigidbody2D;

    void Start () {

        _transform = transform;

        gameScript = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManagerScript>();
        camShake = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraShake>();

        objectSprite = gameObject.GetComponent<SpriteRenderer>();
        objectBoxCollider = gameObject.GetComponent<BoxCollider2D>();

        // Start requires the GameManager-tagged object to have shotObject, headObject and all
        // eight limb objects assigned, each with a Rigidbody2D.
        playerRigidbody2D = gameScript.shotObject.rigidbody2D;
        headRigidbody2D = gameScript.headObject.rigidbody2D;

        topArm1Rigidbody2D = gameScript.topArm1.rigidbody2D;
        bottomArm1Rigidbody2D = gameScript.bottomArm1.rigidbody2D;

        topArm2Rigidbody2D = gameScript.topArm2.rigidbody2D;
        bottomArm2Rigidbody2D = gameScript.bottomArm2.rigidbody2D;

        topLeg1Rigidbody2D = gameScript.topLeg1.rigidbody2D;
        bottomLeg1Rigidbody2D = gameScript.bottomLeg1.rigidbody2D;

        topLeg2Rigidbody2D = gameScript.topLeg2.rigidbody2D;
        bottomLeg2Rigidbody2D = gameScript.bottomLeg2.rigidbody2D;

        // Runs last because it needs the sprite, collider and game manager fetched above.
        refreshObject();

    }

    void Update () {
	
	}

    void OnTriggerEnter2D() {

        if(!gameScript.playerDead && !gameScript.objectStopped) {

            // The object is hidden before the type is checked, so a type with no branch here still
            // vanishes without any effect; SetActive(false) also stops further callbacks until the
            // object is reactivated.
            gameObject.SetActive(false);
            
            if (type == 2) { //barrel

                // Zeroing the limbs' vertical speed first means downward momentum in the ragdoll
                // does not cancel the new upward launch.
                resetPlayerPartVelocity();
                // Integer Random.Range excludes its maximum, so x gains 20 to 24 over the current
                // speed; y is replaced by a float from 80 to 120 at the default bouncePower.
                playerRigidbody2D.velocity = new Vector2(playerRigidbody2D.velocity.x + Random.Range(20, 25), Random.Range(bouncePower / 1.5f, bouncePower));

                camShake.shakeAmount = new Vector3(4f, 4f, 0f);
                camShake.numberOfShakes = 3;
                camShake.Shake();

                if (VibrationManager.HasVibrator() && gameScript.vibrate == true) {
                    VibrationManager.Vibrate(75);
                }

                SoundManager.PlayCappedSFX(SoundManager.Load("Explosion_04"), "Explosion");
                // Spawned 0.8 below the centre because a barrel sits at y -4, higher than mines at
                // -4.7.
                SpawnUtility.Spawn(explosionObjectGround, _transform.position - new Vector3(0f, 0.8f, 0f), explosionObjectGround.rotation);

            } else if (type == 4) { //air mine

                resetPlayerPartVelocity();
                // An air mine gives a smaller forward push of 5 to 8, with the same 80 to 120
                // vertical range as a barrel.
                playerRigidbody2D.velocity = new Vector2(playerRigidbody2D.velocity.x + Random.Range(5, 9), Random.Range(bouncePower / 1.5f, bouncePower));

                camShake.shakeAmount = new Vector3(4f, 4f, 0f);
                camShake.numberOfShakes = 3;
                camShake.Shake();

                if (VibrationManager.HasVibrator() && gameScript.vibrate == true) {
                    VibrationManager.Vibrate(75);
                }

                SoundManager.PlayCappedSFX(SoundManager.Load("Explosion_04"), "Explosion");
                SpawnUtility.Spawn(explosionObjectAir, _transform.position, explosionObjectAir.rotation);

            }

        }

    }


    /// <summary>
    /// Only solid kinds reach this path; a barrel or air mine that collides here matches no branch
    /// and simply disappears.
    /// </summary>
    void OnCollisionEnter2D() {

        if(!gameScript.playerDead && !gameScript.objectStopped) {

            gameObject.SetActive(false);

            if (type == 0) { //ground

                resetPlayerPartVelocity();
                // A float range includes both ends, so x gains 25 to 35; y becomes 120 / 1.6 = 75
                // up to 120.
                playerRigidbody2D.velocity = new Vector2(playerRigidbody2D.velocity.x + Random.Range(25f, 35f), Random.Range(bouncePower / 1.6f, bouncePower));

                camShake.shakeAmount = new Vector3(4f, 4f, 0f);
                camShake.numberOfShakes = 3;
                camShake.Shake();

                if (VibrationManager.HasVibrator() && gameScript.vibrate == true) {
                    VibrationManager.Vibrate(75);
                }

                SoundManager.PlayCappedSFX(SoundManager.Load("Explosion_04"), "Explosion");
                SpawnUtility.Spawn(explosionObjectGround, _transform.position, explosionObjectGround.rotation);

            } else if (type == 1) { //crate

                // Integer division gives 120 / 4 = 30 and 120 / 3 = 40, and the integer range
                // excludes 40, so y becomes 30 to 39. Limb speeds are not reset, and the lift is
                // weaker than an explosion's.
                playerRigidbody2D.velocity = new Vector2(playerRigidbody2D.velocity.x + Random.Range(12, 15), Random.Range(bouncePower / 4, bouncePower / 3));
                SpawnUtility.Spawn(pickupLight, _transform.position, pickupLight.rotation);
                SoundManager.PlayCappedSFX(SoundManager.Load("WoodImpact"), "Pickup");

                // Adds 5 to 9 gold, since the integer maximum is excluded.
                int value = Random.Range(5, 10);
                gameScript.gold += value;

                Transform clone;
                clone = SpawnUtility.Spawn(damageLabel, _transform.position, damageLabel.rotation);
                // The floating label shows the gold amount in yellow.
                clone.GetComponent<DamageTextScript>().initialise(gameObject, value.ToString(), 1.4f, Color.yellow, 2);

            } else if (type == 3) { //ground mine

                resetPlayerPartVelocity();
                playerRigidbody2D.velocity = new Vector2(playerRigidbody2D.velocity.x + Random.Range(25f, 35f), Random.Range(bouncePower / 1.6f, bouncePower));

                camShake.shakeAmount = new Vector3(4f, 4f, 0f);
                camShake.numberOfShakes = 3;
                camShake.Shake();

                if (VibrationManager.HasVibrator() && gameScript.vibrate == true) {
                    VibrationManager.Vibrate(75);
                }

                SoundManager.PlayCappedSFX(SoundManager.Load("Explosion_04"), "Explosion");
                SpawnUtility.Spawn(explosionObjectGround, _transform.position, explosionObjectGround.rotation);

            }

        }

    }

    /// <summary>
    /// Does nothing while objectSprite is null, which is the case before Start has run, so calls
    /// made earlier have no effect.
    /// </summary>
    public void refreshObject() {

        if(objectSprite != null) {

            if (type == 0) { //ground
                objectSprite.sprite = gameScript.mineSprite;
                objectBoxCollider.size = new Vector2(0.32f, 0.075f);
                _transform.localScale = new Vector3(2.5f, 4.6f, 0f);
                // Solid kinds are snapped to fixed heights so each rests on the ground: -4.7 for
                // mines, -4.17 for crates and -4 for barrels.
                _transform.position = new Vector3(_transform.position.x, -4.7f, 0f);
                objectBoxCollider.isTrigger = false;
            } else if (type == 1) { //crate
                objectSprite.sprite = gameScript.crateSprite;
                objectBoxCollider.size = new Vector2(0.3f, 0.28f);
                _transform.localScale = new Vector3(4.86f, 4.73f, 0f);
                _transform.position = new Vector3(_transform.position.x, -4.17f, 0f);
                objectBoxCollider.isTrigger = false;
            } else if (type == 2) { //barrel
                objectSprite.sprite = gameScript.barrelSprite;
                objectBoxCollider.size = new Vector2(0.29f, 0.44f);
                _transform.localScale = new Vector3(3.47f, 3.57f, 0f);
                _transform.position = new Vector3(_transform.position.x, -4f, 0f);
                // Trigger colliders route hits to OnTriggerEnter2D, solid ones to
                // OnCollisionEnter2D.
                objectBoxCollider.isTrigger = true;
            } else if (type == 3) { //ground mine
                objectSprite.sprite = gameScript.mineSprite;
                objectBoxCollider.size = new Vector2(0.32f, 0.075f);
                _transform.localScale = new Vector3(2.5f, 4.6f, 0f);
                _transform.position = new Vector3(_transform.position.x, -4.7f, 0f);
                objectBoxCollider.isTrigger = false;
            } else if (type == 4) { //air mine
                objectSprite.sprite = gameScript.airMineSprite;
                objectBoxCollider.size = new Vector2(0.19f, 0.18f);
                _transform.localScale = new Vector3(3.2f, 3.2f, 0f);
                objectBoxCollider.isTrigger = true;
            } else if (type == 5) { //water trigger
                // Types 5 and 6 only deactivate the object and set no sprite or collider.
                gameObject.SetActive(false);
            } else if (type == 6) { //fade object
                gameObject.SetActive(false);
            }

        }

    }

    /// <summary>
    /// Once the collider is solid, a barrel or air mine is handled by OnCollisionEnter2D, which has
    /// no branch for types 2 or 4, so the object only disappears.
    /// </summary>
    public void setTriggerFalse() {

        objectBoxCollider.isTrigger = false;

    }

    /// <summary>
    /// Keeps each part's horizontal speed and sets its vertical speed to zero for the head and the
    /// eight limb parts; the shot object itself is left alone because callers replace its velocity
    /// right after.
    /// </summary>
    private void resetPlayerPartVelocity() {

        headRigidbody2D.velocity = new Vector2(headRigidbody2D.velocity.x, 0f);

        topArm1Rigidbody2D.velocity = new Vector2(topArm1Rigidbody2D.velocity.x, 0f);
        bottomArm1Rigidbody2D.velocity = new Vector2(bottomArm1Rigidbody2D.velocity.x, 0f);

        topArm2Rigidbody2D.velocity = new Vector2(topArm2Rigidbody2D.velocity.x, 0f);
        bottomArm2Rigidbody2D.velocity = new Vector2(bottomArm2Rigidbody2D.velocity.x, 0f);

        topLeg1Rigidbody2D.velocity = new Vector2(topLeg1Rigidbody2D.velocity.x, 0f);
        bottomLeg1Rigidbody2D.velocity = new Vector2(bottomLeg1Rigidbody2D.velocity.x, 0f);

        topLeg2Rigidbody2D.velocity = new Vector2(topLeg2Rigidbody2D.velocity.x, 0f);
        bottomLeg2Rigidbody2D.velocity = new Vector2(bottomLeg2Rigidbody2D.velocity.x, 0f);

    }

}
