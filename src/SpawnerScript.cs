/*
 * Keeps an endless course of bounce obstacles by leapfrogging two floor segments. For each floor,
 * Awake builds 18 ground obstacles of types 0 to 3 at y=-4.46 and 18 upper ones of types 4 to 6 at
 * y=10, spaced 10 units apart under obsticleContainer. When updateObjectPositions runs while the
 * player is inside one floor's trigger, the other floor moves 181.197 units ahead. Its obstacles
 * are then turned on, given new types and refreshed at their new spots. setAllTriggersFalse resets
 * the trigger of every obstacle.
 */
using UnityEngine;

public class SpawnerScript : MonoBehaviour {

	public GameObject floorObject1;
	public GameObject floorObject2;
	Transform _floorObject1;
	Transform _floorObject2;
	
	public Transform obsticleContainer;
	
	Vector3 tempPosition;
	
	public float spawnTimeTrack;
	
	/// <summary>
	/// Index i of each GameObject array matches index i of its script array.
	/// </summary>
	GameObject[] bounceObjectsArray1;
	GameObject[] bounceObjectsArray2;
	GameObject[] lev2BounceObjectsArray1;
	GameObject[] lev2BounceObjectsArray2;
	
	BounceObjectScript[] bounceObjectsArray1Script;
	BounceObjectScript[] bounceObjectsArray2Script;
	BounceObjectScript[] lev2BounceObjectsArray1Script;
	BounceObjectScript[] lev2BounceObjectsArray2Script;
	
	public GameObject bounceObject;
	
	public FloorTriggerScript floorTrigger1;
	public FloorTriggerScript floorTrigger2;
	
	float updateDelay;
	
	/// <summary>
	/// Each of the four arrays holds this many objects, 72 obstacles in all; changing it also
	/// changes how far the rows reach past a floor.
	/// </summary>
	int numberOfBounceObjects = 18;

	// Use this for initialization
	void Awake () {
	
		_floorObject1 = floorObject1.transform;
		_floorObject2 = floorObject2.transform;
		
		bounceObjectsArray1 = new GameObject[numberOfBounceObjects];
		bounceObjectsArray2 = new GameObject[numberOfBounceObjects];
		lev2BounceObjectsArray1 = new GameObject[numberOfBounceObjects];
		lev2BounceObjectsArray2 = new GameObject[numberOfBounceObjects];
		
		bounceObjectsArray1Script = new BounceObjectScript[numberOfBounceObjects];
		bounceObjectsArray2Script = new BounceObjectScript[numberOfBounceObjects];
		lev2BounceObjectsArray1Script = new BounceObjectScript[numberOfBounceObjects];
		lev2BounceObjectsArray2Script = new BounceObjectScript[numberOfBounceObjects];
		
		// Rows start 10 units past the floor's x; with 18 objects 10 apart the last one sits at
		// +180, just short of the next floor at +181.197.
		Vector3 temp = new Vector3(_floorObject1.position.x + 10f, -4.46f, 0f);
		Vector3 temp2 = new Vector3(_floorObject1.position.x + 10f, 10f, 0f);
		
		for(int i = 0; i < bounceObjectsArray1.Length; i++) {			
			bounceObjectsArray1[i] = Instantiate(bounceObject, temp, Quaternion.identity) as GameObject;
			bounceObjectsArray1[i].transform.parent = obsticleContainer;
			bounceObjectsArray1Script[i] = bounceObjectsArray1[i].GetComponent<BounceObjectScript>();
			// Random.Range with ints leaves out the upper bound, so ground types are 0 to 3 and
			// upper types 4 to 6.
			bounceObjectsArray1Script[i].type = Random.Range(0, 4);
			
			temp = new Vector3(temp.x + 10f, temp.y, 0f);
			
			lev2BounceObjectsArray1[i] = Instantiate(bounceObject, temp2, Quaternion.identity) as GameObject;
			lev2BounceObjectsArray1[i].transform.parent = obsticleContainer;
			lev2BounceObjectsArray1Script[i] = lev2BounceObjectsArray1[i].GetComponent<BounceObjectScript>();
			lev2BounceObjectsArray1Script[i].type = Random.Range(4, 7);
			temp2 = new Vector3(temp2.x + 10f, temp2.y, 0f);
		}
		
		temp = new Vector3(_floorObject2.position.x + 10f, -4.46f, 0f);
		temp2 = new Vector3(_floorObject2.position.x + 10f, 10f, 0f);
		
		for(int j = 0; j < bounceObjectsArray2.Length; j++) {			
			bounceObjectsArray2[j] = Instantiate(bounceObject, temp, Quaternion.identity) as GameObject;
			bounceObjectsArray2[j].transform.parent = obsticleContainer;
			bounceObjectsArray2Script[j] = bounceObjectsArray2[j].GetComponent<BounceObjectScript>();
			bounceObjectsArray2Script[j].type = Random.Range(0, 4);
			
			temp = new Vector3(temp.x + 10f, temp.y, 0f);
			
			lev2BounceObjectsArray2[j] = Instantiate(bounceObject, temp2, Quaternion.identity) as GameObject;
			lev2BounceObjectsArray2[j].transform.parent = obsticleContainer;
			lev2BounceObjectsArray2Script[j] = lev2BounceObjectsArray2[j].GetComponent<BounceObjectScript>();
			lev2BounceObjectsArray2Script[j].type = Random.Range(4, 7);
			
			temp2 = new Vector3(temp2.x + 10f, temp2.y, 0f);
		}
	}
	
	void Start () {
		
	}

	void FixedUpdate() {
	
	
	}
	
	public void updateObjectPositions() {
		
		// If both triggers are set, floor 1 is handled and floor 2's flag stays set until a later
		// call.
		if(floorTrigger1.playerIsIn) {
		
			// With floor 1 at x=0, floor 2 moves to x=181.197, y=-5, and its rows run from
			// x=191.197 to 361.197 in steps of 10.
			Vector3 temp = new Vector3(_floorObject1.position.x + 181.197f, -5f, 0f);
			_floorObject2.position = temp;
			temp = new Vector3(temp.x + 10f, -4.46f, 0f);
			Vector3 temp2 = new Vector3(temp.x, 10f, 0f);
			
			for(int i = 0; i < numberOfBounceObjects; i++) {
				
				// Objects turned off during play are turned back on before they are reused.
				if(!bounceObjectsArray2[i].activeSelf) {
					bounceObjectsArray2[i].SetActive(true);
				}
				bounceObjectsArray2Script[i]._transform.position = temp;
				bounceObjectsArray2Script[i].type = Random.Range(0, 4);
				// refreshObject runs after the new position and type are set.
				bounceObjectsArray2Script[i].refreshObject();
												
				temp = new Vector3(temp.x + 10f, temp.y, 0f);
				
				if(!lev2BounceObjectsArray2[i].activeSelf) {
					lev2BounceObjectsArray2[i].SetActive(true);
				}
				
				lev2BounceObjectsArray2Script[i]._transform.position = temp2;
				lev2BounceObjectsArray2Script[i].type = Random.Range(4, 7);
				lev2BounceObjectsArray2Script[i].refreshObject();
				temp2 = new Vector3(temp2.x + 10f, temp2.y, 0f);
				
			}
			
			// Clearing the flag means one move for each entry into the trigger.
			floorTrigger1.playerIsIn = false;
		}
		else if(floorTrigger2.playerIsIn) {
		
			Vector3 temp = new Vector3(_floorObject2.position.x + 181.197f, -5f, 0f);
			_floorObject1.position = temp;
			temp = new Vector3(temp.x + 10f, -4.46f, 0f);
			Vector3 temp2 = new Vector3(temp.x, 10f, 0f);
			
			for(int i = 0; i < numberOfBounceObjects; i++) {
				
				if(!bounceObjectsArray1[i].activeSelf) {
					bounceObjectsArray1[i].SetActive(true);
				}
				bounceObjectsArray1Script[i]._transform.position = temp;
				bounceObjectsArray1Script[i].type = Random.Range(0, 4);
				bounceObjectsArray1Script[i].refreshObject();
				
				
				temp = new Vector3(temp.x + 10f, temp.y, 0f);
				
				if(!lev2BounceObjectsArray1[i].activeSelf) {
					lev2BounceObjectsArray1[i].SetActive(true);
				}
				lev2BounceObjectsArray1Script[i]._transform.position = temp2;
				lev2BounceObjectsArray1Script[i].type = Random.Range(4, 7);
				lev2BounceObjectsArray1Script[i].refreshObject();
				
				temp2 = new Vector3(temp2.x + 10f, temp2.y, 0f);
			}
			
			floorTrigger2.playerIsIn = false;
		}
	}
	
	/// <summary>
	/// Calls setTriggerFalse on all 72 obstacles, across both floors and both rows.
	/// </summary>
	public void setAllTriggersFalse() {
		for(int i = 0; i < numberOfBounceObjects; i++) {
			bounceObjectsArray2Script[i].setTriggerFalse();
			lev2BounceObjectsArray2Script[i].setTriggerFalse();
			bounceObjectsArray1Script[i].setTriggerFalse();
			lev2BounceObjectsArray1Script[i].setTriggerFalse();
		}
	}
}
