using UnityEngine;

/// <summary>
/// Drifts right slowly; when the camera passes x 20, it turns on the air spawner and destroys
/// itself.
/// </summary>
public class BackgroundPlaneMove : MonoBehaviour {

    public float movementSpeed = 0.14f;

    private Transform cameraObject;

    private AirSpawnerScript airSpawnerScript;

	void Start () {

        cameraObject = GameObject.FindGameObjectWithTag("MainCamera").transform;
        airSpawnerScript = GameObject.FindGameObjectWithTag("AirSpawner").GetComponent<AirSpawnerScript>();

	}

    void Update () {

        transform.Translate(new Vector3(movementSpeed, 0f, 0f) * Time.deltaTime);

        if(cameraObject.position.x > 20f) {

            airSpawnerScript.spawnerActive = true;
            // The first wave starts one full wave delay after the spawner is turned on.
            airSpawnerScript.delaySpawn = Time.time + airSpawnerScript.delayTimeBetweenWaves;

            Destroy(gameObject);

        }
	}

}
