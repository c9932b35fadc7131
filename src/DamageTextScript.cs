/*
 * Keeps a text label at its starting offset from a target while raising it by rise units a second,
 * then despawns it once the given seconds pass; initialise must run first, since Update reads
 * every field it sets.
 */
using UnityEngine;

/// <summary>
/// A floating number: keeps its place above the target, rises and despawns after its time.
/// </summary>
public class DamageTextScript : MonoBehaviour {

    private Transform _transform;

    public dfLabel damageLabel;

    private Transform target;
    private Vector3 offset;
    private float riseSpeed;
    private float despawnTime;

    public void initialise(GameObject targetObject, string text, float seconds, Color colour, int rise) {

        _transform = transform;
        target = targetObject.transform;
        offset = _transform.position - target.position;

        damageLabel.Text = text;
        damageLabel.Color = colour;
        damageLabel.IsVisible = true;

        riseSpeed = rise;
        despawnTime = Time.time + seconds;

    }

    void Update () {

        offset += new Vector3(0f, riseSpeed * Time.deltaTime, 0f);
        // Once the target is gone, the label stops where it is but still despawns on time.
        if (target != null) {
            _transform.position = target.position + offset;
        }

        if (despawnTime < Time.time) {
            SpawnUtility.Despawn(_transform);
        }

    }

}
