/*
 * Aims and fires the player from the cannon. RotateCannonUp and RotateCannonDown turn the pivot in
 * fixed steps until the shot. ShootObject works once: it launches the shot object along the
 * cannon's up axis at the game manager's power value, removes the menu and aiming controls,
 * destroys the tilt script and starts effects. It then sets cannonShot, which blocks all three
 * methods afterwards and also stops ShipTilt.
 */
using UnityEngine;
using Thinksquirrel.Utilities;

public class Cannon : MonoBehaviour {

    public Transform _transform;

    public GameManagerScript gameScript;
    public GUIScript guiScript;

    public CameraShake camShake;

    public GameObject shotObject;
    public Transform cannonPivot;
    public bool cannonShot;

    public ShipTilt shipTiltScript;

    public GameObject smokePuffs;

    public CamScript camScript;

    public GameObject menuPanel;
    public GameObject custPanel;

    public int cannonRotateSpeed;
    /// <summary>
    /// Counts net steps from the starting angle, kept between -5 and 6; at 3 degrees a step the
    /// pivot turns from -15 to +18 degrees.
    /// </summary>
    private int rotationAmount;

	void Start () {

        _transform = transform;

        // Overrides any inspector value, so every step is 3 degrees.
        cannonRotateSpeed = 3;

	}
	
	void Update () {
	
	}

    public void ShootObject() {

        if (!cannonShot) {

            shotObject.transform.rotation = _transform.rotation;
            // Switching off kinematic mode hands the object to physics, so the velocity set next
            // moves it.
            shotObject.rigidbody2D.isKinematic = false;
            shotObject.rigidbody2D.velocity = _transform.up * gameScript.powerValue;

            gameScript.midMessage.Text = "Tap screen to shoot!";
            gameScript.midMessage.IsVisible = true;

            Destroy(menuPanel);

            camScript.dampTime = 9f;

            camShake.Shake();
            smokePuffs.particleSystem.Play();

            SoundManager.PlayCappedSFX(SoundManager.Load("Explosion_04"), "Explosion");

            if (VibrationManager.HasVibrator() && gameScript.vibrate == true) {
                // Vibration length scales with power, e.g. a power of 30 gives 30 / 1.5 = 20.
                VibrationManager.Vibrate((int)(gameScript.powerValue / 1.5));
            }

            // Destroying the tilt script leaves the ship at whatever angle it had.
            Destroy(shipTiltScript);

            guiScript.shootButton.IsVisible = false;
            guiScript.rotateUpButton.IsVisible = false;
            guiScript.rotateDownButton.IsVisible = false;
            guiScript.powerBar.IsVisible = false;

            gameScript.faderPrefab.fadeColor = Color.red;
            gameScript.faderPrefab.maxDensity = 0.45f;

            cannonShot = true;

        }

    }

    public void RotateCannonUp() {

        if (!cannonShot && rotationAmount < 6) {
            cannonPivot.Rotate(new Vector3(0f, 0f, cannonRotateSpeed));
            rotationAmount += 1;
        }

    }

    public void RotateCannonDown() {

        if (!cannonShot && rotationAmount > -5) {
            cannonPivot.Rotate(new Vector3(0f, 0f, -cannonRotateSpeed));
            rotationAmount -= 1;
        }
    }

}
