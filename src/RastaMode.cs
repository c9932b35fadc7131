/*
 * Swaps a character's body-part sprites between two sets, and shows or hides the dreadLocks
 * object, according to the saved "regMode" flag. Only a call to ReggaeMode does any work, since
 * Start and Update are empty.
 */
using UnityEngine;

public class RastaMode : MonoBehaviour {

	public GameObject dreadLocks;
	
	
	public SpriteRenderer torso;
	public SpriteRenderer head;
	public SpriteRenderer topArm1;
	public SpriteRenderer bottomArm1;
	public SpriteRenderer hand1;
	public SpriteRenderer topArm2;
	public SpriteRenderer bottomArm2;
	public SpriteRenderer hand2;
	public SpriteRenderer pointArm;
	
	public Sprite rasHead;
	public Sprite rasHand;
	public Sprite rasTorso;
	public Sprite rasTopArm;
	public Sprite rasBottomArm;
	public Sprite rasPointArm;
	
	public Sprite Head;
	public Sprite Hand;
	public Sprite Torso;
	public Sprite TopArm;
	public Sprite BottomArm;
	public Sprite PointArm;

	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ReggaeMode() {
				
		// The flag is read again on every call, so a change to the saved value shows only when
		// ReggaeMode runs again.
		bool reggaeMode = Load.LoadBool("regMode");
		
		if(reggaeMode) {
			dreadLocks.SetActive(true);
			torso.sprite = rasTorso;
			head.sprite = rasHead;
			// Each set uses one sprite for both hands, one for both top arms and one for both
			// bottom arms.
			hand1.sprite = rasHand;
			hand2.sprite = rasHand;
			topArm1.sprite = rasTopArm;
			topArm2.sprite = rasTopArm;
			bottomArm1.sprite = rasBottomArm;
			bottomArm2.sprite = rasBottomArm;
			pointArm.sprite = rasPointArm;
		}
		else {
			dreadLocks.SetActive(false);
			torso.sprite = Torso;
			head.sprite = Head;
			hand1.sprite = Hand;
			hand2.sprite = Hand;
			topArm1.sprite = TopArm;
			topArm2.sprite = TopArm;
			bottomArm1.sprite = BottomArm;
			bottomArm2.sprite = BottomArm;
			pointArm.sprite = PointArm;
		}
		
	}
}
