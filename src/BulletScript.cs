/*
 * Every frame, the rigidbody's velocity is reset to point along the object's right axis at
 * projectileSpeed.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

    public float projectileSpeed = 26f;

    private Transform _transform;
    private Rigidbody2D _rigid;

    void Start () {

        _transform = transform;
        _rigid = rigidbody2D;

    }

    void Update () {

        _rigid.velocity = _transform.right * projectileSpeed;

	}
}
