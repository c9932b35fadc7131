using UnityEngine;

/// <summary>
/// Grows the push ring at 5 units/s up to a scale of 7, then resets it and deactivates.
/// PlayerScript reactivates it for the next pulse.
/// </summary>
public class PushRingScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (transform.localScale.x <= 7)
		{
			transform.localScale += new Vector3(5, 5, 0) * Time.deltaTime;
		}
		else
		{
			transform.localScale = new Vector3(0, 0, 1);
			gameObject.SetActive(false);
		}


	}
}
