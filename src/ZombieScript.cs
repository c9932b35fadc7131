using UnityEngine;
using SmoothMoves;

/// <summary>
/// Chases the player's torso along x only, speeding up the further behind it is, and stops dead
/// once it is level with or past the target.
/// </summary>
public class ZombieScript : MonoBehaviour
{
    private Transform _transform;
    private Rigidbody2D rigid;
    private PlayerScript playerScript;
    public Transform target;
    private float distanceToTarget;
    public BoneAnimation boneAnim;

    /// <summary>
    /// Called by Unity when the object is created and added to the scene.
    /// </summary>
    private void Start()
    {
        _transform = transform;
        rigid = rigidbody2D;
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();
        target = GameObject.Find("personTorso").transform;
    }

    /// <summary>
    /// Called by Unity when the object is to be updated for the frame.
    /// </summary>
    private void Update()
    {
        distanceToTarget = Vector2.Distance(target.position, _transform.position);
        if (target.position.x > _transform.position.x)
        {
            // Speed grows with distance plus a floor: 10 units away gives (10 + 5) * 1.5 = 22.5,
            // and even at zero distance it still moves at 7.5.
            rigid.velocity = new Vector2((distanceToTarget + 5.0f) * 1.5f, 0);
        }
        else
        {
            rigid.velocity = new Vector2(0, 0);
        }
    }
}
