/*
 * Makes a drone hover around the player's torso and despawn it when destroyed. Each frame it turns
 * toward the torso plus a random offset and sets its velocity toward that point. The offset is
 * re-rolled every 3 seconds. Enemy projectile hits lower its health and turn on sparks. It
 * explodes and despawns when health runs out, or when the game manager reports objectStopped at a
 * re-roll.
 */
using UnityEngine;

public class PlayerDroneScript : MonoBehaviour {
	
	private Transform _transform;
	
	private Rigidbody2D _rigid;
	
	public Transform followPosition;
	
	/// <summary>
	/// Offset of -2 to 2 on x and y, so the drone circles near the torso instead of sitting on it.
	/// </summary>
	private Vector3 randomFollowAddition;
	private float additionChangeTimeTrack;
	
	private float distanceToFollowPosition;
	
	private int health = 100;
	
	
	private GameManagerScript gameScript;
	
	public GameObject sparksParticles;
	public Transform smallExplosion;
	
	void Awake()
	{
		gameScript = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManagerScript>();
	}
	
	// Use this for initialization
	void Start () {
		
		_transform = transform;
		
		_rigid = rigidbody2D;
		
		followPosition = GameObject.Find("personTorso").transform;
		
		randomFollowAddition = new Vector3(Random.Range(-2f, 2f), Random.Range(-2f, 2f), 0);
		additionChangeTimeTrack = Time.time + 3; // deley in seconds before changing random values
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		distanceToFollowPosition = Vector2.Distance(_transform.position, (followPosition.position + randomFollowAddition));
		
		if (distanceToFollowPosition >= 0.15f)
		{
			Vector3 dir = (followPosition.position + randomFollowAddition) - _transform.position;
			
			
			
			float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
			
			_transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
			
			
			// Speed is ten times the distance, so it is 20 at 2 units and eases off as the drone
			// closes in; after the rotation, right points at the target.
			_rigid.velocity = _transform.right * distanceToFollowPosition * 10f;
		}
		else
		{
			_rigid.velocity = new Vector2(0f, 0f);
		}
		
		
		if (additionChangeTimeTrack < Time.time)
		{
			randomFollowAddition = new Vector3(Random.Range(-2f, 2f), Random.Range(-2f, 2f), 0);
			
			// This is only checked when the 3-second timer fires, so the drone can linger up to 3
			// s after the stop.
			if (gameScript.objectStopped) 
			{ 
				SpawnUtility.Spawn(smallExplosion, _transform.position, Quaternion.identity);
				health = 100;
				sparksParticles.SetActive(false);
				SpawnUtility.Despawn(_transform);
			}
			
			additionChangeTimeTrack = Time.time + 3; // deley in seconds before changing random values
		}
		
	}//end of function
	
	
	void OnCollisionEnter2D(Collision2D col)
	{
		
		if (col.gameObject.tag == "flyingEnemyProjectile") //if its projectile, not player
		{
			
			
			// The integer Random.Range excludes its top, giving 40 to 54. A first hit of 54 leaves
			// 46, turning sparks on. Two hits leave between 20 and -8, so a third hit may be
			// needed.
			health -= Random.Range(40, 55);
			
			if (health < 50)
			{
				sparksParticles.SetActive(true);
			}
			
			if (health <= 0)
			{
				SpawnUtility.Spawn(smallExplosion, _transform.position, Quaternion.identity);
				
				health = 100;
				sparksParticles.SetActive(false);

				
				SpawnUtility.Despawn(_transform);
			}
			
		}
		
		
	}
}
