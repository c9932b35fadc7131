using UnityEngine;
using Thinksquirrel.Utilities;

/// <summary>
/// Holds references to the game manager, camera shake, hit effect, player and damage label; Update
/// does nothing.
/// </summary>
public class ShotObjectScript : MonoBehaviour {

    public GameManagerScript gameScript;
    public CameraShake camShake;

    public Transform hitEffect;

    public PlayerScript playerScript;

    public Vector3 touchPosition;

    public Transform damageLabel;

	void Start () {	
	}

    void Update() {
	}

}
