using UnityEngine;

public class FireballScript : MonoBehaviour {

    /// <summary>
    /// Movement matches the bullet's: each frame its velocity points along its right axis at
    /// projectileSpeed.
    /// </summary>
    public float projectileSpeed = 26f;

    private Transform _transform;
    private Rigidbody2D _rigid;

    public Transform fireballHitAir;

    void Start () {

        _transform = transform;
        _rigid = rigidbody2D;

    }

    void Update () {

        _rigid.velocity = _transform.right * projectileSpeed;

	}

    void OnCollisionEnter2D() {

        // Any collision spawns the hit effect at the fireball and returns the fireball to the
        // pool.
        SpawnUtility.Spawn(fireballHitAir, _transform.position, Quaternion.identity);
        SpawnUtility.Despawn(_transform);

    }

}
