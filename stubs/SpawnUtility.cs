// Stand-in for the SpawnUtility pool asset: Spawn makes a copy of the prefab where it is asked, Despawn removes it.
using UnityEngine;

public static class SpawnUtility
{
    public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
    {
        return (Transform)Object.Instantiate(prefab, position, rotation);
    }

    public static void Despawn(Transform spawned)
    {
        Object.Destroy(spawned.gameObject);
    }
}
