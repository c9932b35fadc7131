/*
 * Rocks the ship until the cannon fires: the rotation speed drifts by rotChange per second and
 * reverses direction at plus or minus 1.5 degrees per second.
 */
using UnityEngine;

public class ShipTilt : MonoBehaviour {

    public Cannon cannonScript;

    private Transform _transform;

    public float shipRotation = 1f;
    public float rotChange = 0.65f;

    public float timeTrack;

	void Start () {

        _transform = transform;

        timeTrack = Time.time + 5f;
        
	}

	void Update () {

        if(!cannonScript.cannonShot) {

            _transform.Rotate(new Vector3(0f, 0f, shipRotation * Time.deltaTime));
            shipRotation += rotChange * Time.deltaTime;

            if (shipRotation >= 1.5f) {
                // e.g. starting at 1 with a change of 0.65 per second, the speed reaches 1.5 after
                // about 0.77 seconds and then falls by 1 per second.
                rotChange = -1f;
            } else if (shipRotation <= -1.5f) {
                rotChange = 1f;
            }

            // Resets to the initial speed when the ship passes level, at most every 5 seconds.
            if (Mathf.Abs(transform.rotation.z) < 0.001f && timeTrack < Time.time) {

                shipRotation = 1;
                rotChange = 0.65f;

                timeTrack = Time.time + 5f;

            }

        }

	}

}
