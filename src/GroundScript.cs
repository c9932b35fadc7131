/*
 * Plays a ground-impact particle effect, vibration and sound when the shot object hits while
 * moving forward at 2.75 units per second or faster.
 */
using UnityEngine;

public class GroundScript : MonoBehaviour {

    public GameManagerScript gameScript;

    public float groundHitTimeTrack;

	void Start () {
	
	}

	void Update () {	

	}

    void OnCollisionEnter2D(Collision2D col) {

        // groundHitTimeTrack acts as a cooldown, so at most one impact plays every 0.75 seconds.
        if(gameScript.shotObject.rigidbody2D.velocity.x >= 2.75f && groundHitTimeTrack < Time.time) {

            // The shared effect is moved to the first contact point before it plays.
            gameScript.groundHit.transform.position = col.contacts[0].point;
            gameScript.groundHit.particleSystem.Play();

            if (VibrationManager.HasVibrator() && gameScript.vibrate == true) {
                VibrationManager.Vibrate(28);
            }

            SoundManager.PlayCappedSFX(SoundManager.Load("Hit 2"), "Hit");

            groundHitTimeTrack = Time.time + 0.75f;

        }

    }
}
