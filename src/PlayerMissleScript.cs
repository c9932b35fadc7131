/*
 * Homes a player-fired missile on the nearest enemy-tagged object. Every half second FixedUpdate
 * refreshes the enemy list and FindClosestTarget picks the nearest one. Each physics step the
 * missile turns to face its target and moves at twice the distance to it, slowing as it closes in.
 */
using UnityEngine;

public class PlayerMissleScript : MonoBehaviour {

    private Transform _transform;
    private Rigidbody2D _rigid;

    public float movementMultiplier = 2f;

    public Transform target;

    public float distanceToTarget = 10f;

    public float additionalSpeed = 0.5f;

    private GameManagerScript gameScript;

    private PlayerScript playerScript;
    private ShootScript shootScript;

    private GameObject[] targets;

    public Transform damageLabel;

    private float nextUpdate;

    public int missleDamage = 35;
    
    void Start () {

        _transform = transform;
        _rigid = rigidbody2D;

        gameScript = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManagerScript>();

        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();
        shootScript = GameObject.FindGameObjectWithTag("shootArm").GetComponent<ShootScript>();

    }

    void FixedUpdate () {

        // Rescans every 0.5 seconds; between scans, a destroyed target compares equal to null
        // under Unity's equality, so the steering below is skipped.
        if (nextUpdate < Time.time) {

            targets = GameObject.FindGameObjectsWithTag("enemy");

            FindClosestTarget();

            nextUpdate = Time.time + 0.5f;

        }

        // With no target, it keeps its heading and its last distance-based speed; before any
        // target that speed comes from the starting distance of 10.
        if (target != null) {

            distanceToTarget = Vector2.Distance(target.position, _transform.position);

            var lookPos = target.position - _transform.position;
            var angle = Mathf.Atan2(lookPos.y, lookPos.x) * Mathf.Rad2Deg;
            // Lerp clamps t to 1, so the missile faces the target at once.
            _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), 10f);
      
        }

        _rigid.velocity = _transform.right * (distanceToTarget * movementMultiplier);
    
    }

    void FindClosestTarget() {

        // Start value larger than any expected distance, so the first enemy checked always becomes
        // the candidate.
        float distance = 1000000f;

        GameObject closestObject = null;

        foreach (GameObject go in targets) {

            float curDistance = Vector2.Distance(_transform.position, go.transform.position);

            if (curDistance < distance) {
                distance = curDistance;
                closestObject = go;
            }

        }

        // With no enemies found, the previous target is kept.
        if (closestObject != null) {
            target = closestObject.transform;
        }

    }

}
