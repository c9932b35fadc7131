using UnityEngine;

/// <summary>
/// On the shot object's first entry into the water, spawns a splash, plays a sound and makes the
/// camera follow the splash.
/// </summary>
public class WaterScript : MonoBehaviour {

    public Transform splashEffect;

    public CamScript camScript;

    public bool firstTimeEnter;

    private Transform cameraObject;

    public GameObject ObjectToDestroy;

	void Start () {

        cameraObject = GameObject.FindGameObjectWithTag("MainCamera").transform;

	}

    void FixedUpdate() {

        // Checked every physics step; the referenced object is destroyed once the camera passes x
        // 10.
        if(cameraObject.position.x > 10f) {
            Destroy(ObjectToDestroy);
        }

    }
	
    void OnTriggerEnter2D(Collider2D col) {

        if(col.gameObject.tag == "shotObject" && !firstTimeEnter) {

            Transform clone;
            clone = SpawnUtility.Spawn(splashEffect, col.transform.position, splashEffect.rotation);
            SoundManager.PlayCappedSFX(SoundManager.Load("water_splash_fist_punches_water"), "Splash");

            camScript.followObject = clone;
            // Set after the first entry, so later entries spawn nothing and the camera stays on
            // the first splash.
            firstTimeEnter = true;

        }

    }

}
