using UnityEngine;

public class FloorTriggerScript : MonoBehaviour
{
    public bool playerIsIn = false;
    public SpawnerScript spawnerScript;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Fires for any collider entering the trigger, not only the player, so every entry reshuffles
    /// the spawner's objects.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        playerIsIn = true;
        spawnerScript.updateObjectPositions();
    }
}
