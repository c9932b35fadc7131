/*
 * Destroys this object once the game manager's camera passes x -53.
 */
using UnityEngine;

public class MenuPatch : MonoBehaviour {

    private GameManagerScript gameManager;

    void Start() {

        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManagerScript>();

    }

    void Update() {

        if(gameManager.mainCamera.position.x > -53f) {
            Destroy(gameObject);
        }

    }

}
