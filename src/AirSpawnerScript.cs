using UnityEngine;

/// <summary>
/// Sends waves of enemy missiles from where it stands. The game manager keeps it above the camera, and
/// BackgroundPlaneMove switches it on; once Time.time passes delaySpawn a wave is sent and the next
/// one is set delayTimeBetweenWaves later.
/// </summary>
public class AirSpawnerScript : MonoBehaviour {

    private Transform _transform;

    public bool spawnerActive = false;
    public float delaySpawn;
    public float delayTimeBetweenWaves = 6f;

    public Transform enemyMissle;
    public int misslesPerWave = 3;

    void Start () {

        _transform = transform;

    }

    void Update () {

        if (spawnerActive && delaySpawn < Time.time) {

            // The missiles of a wave are stacked 1.5 apart so they do not start on top of each other.
            for (int i = 0; i < misslesPerWave; i++) {
                SpawnUtility.Spawn(enemyMissle, _transform.position + new Vector3(0f, i * 1.5f, 0f), enemyMissle.rotation);
            }

            delaySpawn = Time.time + delayTimeBetweenWaves;

        }

    }

}
