using UnityEngine;

/// <summary>
/// Shows a label for 1.5 seconds after each call to appliedTextVis.
/// </summary>
public class AppliedText : MonoBehaviour {

    public dfLabel appliedText;

    public float timeTrack;

	void Start () {	
	}
	
	void Update () {
	    
        // The label is hidden every frame once time runs out, so nothing else can keep it visible.
        if(timeTrack < Time.time) {
            appliedText.IsVisible = false;
        }

	}

    public void appliedTextVis() {

        appliedText.IsVisible = true;
        timeTrack = Time.time + 1.5f;

    }

}
