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
    public int health = 100;
    private float slowTimeTrack;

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

        // A slowed zombie chases at half speed.
        if (slowTimeTrack > Time.time)
        {
            rigid.velocity = rigid.velocity * 0.5f;
        }
    }

    /// <summary>
    /// Bullets, fireballs, player missiles and the push ring hit with a solid box or a trigger; the
    /// electric layer and the ray pass through.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        takeHit(col.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        takeHit(col.gameObject);
    }

    /// <summary>
    /// Takes the damage of what hit it from the player's stats; at 0 health it counts as a kill.
    /// </summary>
    private void takeHit(GameObject hitBy)
    {
        // Already killed by another hit this frame.
        if (health <= 0)
        {
            return;
        }

        int damage = 0;
        if (hitBy.tag == "ray")
        {
            damage = playerScript.getRayDamage();
        }
        else if (hitBy.tag == "electricLayer")
        {
            damage = playerScript.getElectricLayerDamage();
        }
        else if (hitBy.GetComponent<BulletScript>() != null)
        {
            damage = playerScript.getPistolDamage();
        }
        else if (hitBy.GetComponent<FireballScript>() != null)
        {
            damage = playerScript.getFireballDamage();
        }
        else if (hitBy.GetComponent<PlayerMissleScript>() != null)
        {
            damage = hitBy.GetComponent<PlayerMissleScript>().missleDamage;
        }
        else if (hitBy.GetComponent<PushRingScript>() != null && playerScript.pushRingDamageActive)
        {
            damage = playerScript.ringDamage;
        }
        else
        {
            return;
        }

        // A critical is a roll from 1 to 100 within critChance, and doubles the hit.
        if (Random.Range(1, 101) <= playerScript.critChance)
        {
            damage *= 2;
        }
        // Slow and vampire roll like the missile chance, out of 15.
        if (Random.Range(0, 15) < playerScript.slowChance)
        {
            slowTimeTrack = Time.time + 2f;
        }
        if (Random.Range(0, 15) < playerScript.vampireChance)
        {
            playerScript.health += damage;
            if (playerScript.health > playerScript.healthBar.MaxValue)
            {
                playerScript.health = (int)playerScript.healthBar.MaxValue;
            }
        }

        health -= damage;
        if (health <= 0)
        {
            playerScript.kills++;
            playerScript.killsAmount++;
            playerScript.activateUpgradePanel();
            SpawnUtility.Despawn(_transform);
        }
    }
}
