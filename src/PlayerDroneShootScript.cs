using UnityEngine;

/// <summary>
/// Aims and fires at the nearest "enemy", looking for targets every 1.5 s.
/// </summary>
public class PlayerDroneShootScript : MonoBehaviour {
	
	private Transform _transform;

	public float shootDelay = 0.4f;

	public Transform shootTarget;
	
	public Transform bullet;
	public Transform shootPosition;
	private float shootTimeTrack;
	public ParticleSystem shootEffect;


	private GameObject[] targets;
	private float findtargetsTimeTrack;
	private float distanceBetweenTarget;
	
	// Use this for initialization
	void Start () {
		
		_transform = transform;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		//shoot drone bullet to the target
		if (shootTimeTrack < Time.time && shootTarget != null && distanceBetweenTarget < 15) 
		{
			
			Vector3 dir = shootTarget.position - _transform.position;
			
			
			
			float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
			
			_transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
			
			
			shootEffect.Play();
			SpawnUtility.Spawn(bullet, shootPosition.position, shootPosition.rotation);
			
			SoundManager.PlayCappedSFX(SoundManager.Load("Sky Float 1"), "PDroneShotSound");
			
			shootTimeTrack = Time.time + shootDelay;
		}
		
		
		// FIND TARGET ALGORITHM
		if (findtargetsTimeTrack < Time.time)
		{
			// The distance to the kept target; the search below replaces it with the new target's.
			if (shootTarget != null) 
			{
				distanceBetweenTarget = Vector2.Distance(_transform.position, shootTarget.position);
			}
			
			targets = GameObject.FindGameObjectsWithTag("enemy");
			FindClosestTarget();
			
			findtargetsTimeTrack = Time.time + 1.5f;
		}
		/////// -- END OF FIND TARGET 
		
		
		
	}// -- END OF UPDATE FUNCTION
	
	
	//found it on someone's link about how to find closest object in game.
	void FindClosestTarget()
	{
		// Start value for the search. Any enemy closer than 1,000,000 units replaces it.
		float distance = 1000000; //initially the distance will be ridiculous.
		GameObject closestObject = null;
		
		//cycle through all game objects with the tag. Then calculate the distance.
		//if the distance between the object currently looked at and player is closer than prevoius ones, then set the distance variable to the closest one and set game object to it.
		foreach (GameObject enemy in targets) 
		{
			
			float newDistance = Vector2.Distance(_transform.position, enemy.transform.position);
			if (newDistance < distance)
			{
				distance = newDistance;
				closestObject = enemy;
			}
		}
		
		// With no enemies the old target is kept, even if it has despawned.
		if (closestObject != null) {shootTarget = closestObject.transform; distanceBetweenTarget = distance;}
	} // closest tbj end
}
