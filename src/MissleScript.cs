/*
 * Steers an enemy missile toward the player's torso and explodes it on any collision. Start finds
 * the torso by name and the game manager, player, camera shake and shooting arm by tag.
 * FixedUpdate turns the missile toward the torso and sets its speed from the distance.
 * OnCollisionEnter2D spawns an explosion, damages the player or the fire shield, then returns the
 * missile to the pool.
 */
using UnityEngine;
using Thinksquirrel.Utilities;

public class MissleScript : MonoBehaviour {

    private Transform _transform;
    private Rigidbody2D _rigid;

    public float movementMultiplier = 2f;

    public Transform target;
    public Transform playerObject;

    public float distanceToTarget;

    public float additionalSpeed = 0.5f;

    private GameManagerScript gameScript;
    private CameraShake camShake;

    private PlayerScript playerScript;
    private ShootScript shootScript;

    public Transform damageLabel;

    public Transform explosionEffect;

    private float nextUpdate;

    public int missleDamage = 35;

    private Vector3 randomLookAddition;

	void Start () {

        _transform = transform;
        _rigid = rigidbody2D;

        playerObject = GameObject.Find("personTorso").transform;

        // Fixed for the life of this missile, from -1.5 to 1.5, so missiles aim at slightly
        // different heights around the torso.
        randomLookAddition = new Vector3(0f, Random.Range(-1.5f, 1.5f), 0f);

        target = playerObject;

        gameScript = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManagerScript>();
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();
        camShake = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraShake>();
        shootScript = GameObject.FindGameObjectWithTag("shootArm").GetComponent<ShootScript>();

    }
	
    void FixedUpdate () {
        
        // Measured to a point 2.2 units right of the torso, so speed stays above zero near the
        // torso, e.g. about 2.2 * 2 = 4.4 when the missile is on it.
        distanceToTarget = Vector2.Distance(target.position + new Vector3(2.2f, 0f, 0f), _transform.position);

        // Within 0.65 of that point the missile stops turning and keeps its heading.
        if (distanceToTarget >= 0.65f) {
            var lookPos = (target.position + randomLookAddition) - _transform.position;
            var angle = Mathf.Atan2(lookPos.y, lookPos.x) * Mathf.Rad2Deg;
            // Lerp clamps t to 1, so with 3 the missile faces its aim point at once each step.
            _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), 3f);
        }

        // Speed is twice the distance, e.g. 5 units away gives 10 units per second, so the missile
        // slows as it closes in.
        _rigid.velocity = _transform.right * (distanceToTarget * movementMultiplier);

    }

    void OnCollisionEnter2D(Collision2D col) {

        if (!gameScript.objectStopped) {  
            // While objects move, the explosion is placed ahead by distance / 3.4, e.g. 3.4 away
            // gives 1 unit to the right; when stopped, it is placed at the missile.
            SpawnUtility.Spawn(explosionEffect, _transform.position + new Vector3(distanceToTarget / 3.4f, 0f, 0f), explosionEffect.rotation);
        } else {
            SpawnUtility.Spawn(explosionEffect, _transform.position, explosionEffect.rotation);
        }

        SoundManager.PlayCappedSFX(SoundManager.Load("Explosion 4"), "MissleExplosion");

        if (col.gameObject.tag == "shotObject") { //if missle hits the player

            camShake.shakeAmount = new Vector3(0.6f, 0.6f, 0f);
            camShake.numberOfShakes = 3;
            camShake.Shake();
            Fader.Instance.Flash(0.075f, 0.15f);

            // Knockback: x gains 2 or 3, and y is replaced by 3 to 5, since the integer maximum is
            // excluded.
            gameScript.shotObject.rigidbody2D.velocity = new Vector2(gameScript.shotObject.rigidbody2D.velocity.x + Random.Range(2, 4), Random.Range(3, 6));
            
            if (VibrationManager.HasVibrator() && gameScript.vibrate == true) {
                VibrationManager.Vibrate(85);
            }

            playerScript.health -= missleDamage;
            SoundManager.PlayCappedSFX(SoundManager.Load("Voice Wound 3"), "PlayerWound");

            Transform clone;
            clone = SpawnUtility.Spawn(damageLabel, col.contacts[0].point + new Vector2(0f, 1f), damageLabel.rotation);
            clone.GetComponent<DamageTextScript>().initialise(gameScript.shotObject, missleDamage.ToString(), 1.4f, Color.red, 1);

            // Setting playerDead also makes BounceObjectScript ignore further hits; shield mode is
            // turned off as well.
            if (playerScript.health <= 0) {
                gameScript.playerDead = true;
                shootScript.fireShieldMode = false;
            }

        } else if (col.gameObject.tag == "fireShield") {
            shootScript.fireShieldHealth -= missleDamage;

            // The shield lasts until its health reaches 0, then it goes down with its label.
            if (shootScript.fireShieldHealth <= 0) {
                shootScript.fireShieldPivot.gameObject.SetActive(false);
                shootScript.shieldHealthLabel.IsVisible = false;
            }
        }

        // The missile returns to the pool whatever it hit, including ground or other objects.
        SpawnUtility.Despawn(_transform);

    }

}
