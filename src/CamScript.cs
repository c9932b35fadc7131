/*
 * Eases the camera each physics step toward a target picked by menuMode. In play it follows
 * followObject at a fixed height of 2.6 until the object passes y = 6, then tracks its height, and
 * it parks at (-25, 1.1) while the object is left of x = -20. In menu mode the target is
 * menuFollowPoint.
 */
using UnityEngine;

public class CamScript : MonoBehaviour
{
    private Transform _transform;
    public MenuManager menuManager;
    public Transform followObject;
    public float dampTime = 4f;

    public dfLabel heightLabel;
    public Transform menuFollowPoint;
    private Vector3 tempPos;

    // Use this for initialization
    void Start()
    {
        _transform = transform;
        tempPos = new Vector3(0, 0, 0);

        // dampTime is set only here, so entering play later through MenuManager.playGame keeps the
        // menu value of 4.
        if (menuManager.menuMode == true)
        {
            dampTime = 4f;
        }
        else
        {
            dampTime = 100f;
        }
    }

    void FixedUpdate()
    {
        if(menuManager.menuMode == false)
        {
            if (followObject.position.x > -20f)
        {
            if (followObject.position.y < 6f)
            {
                tempPos = new Vector3(followObject.position.x, 2.6f, _transform.position.z);
                heightLabel.IsVisible = false;
            }
            else
            {
                tempPos = new Vector3(followObject.position.x, followObject.position.y, _transform.position.z);
                heightLabel.IsVisible = true;
                // Height is half of y: at y = 14 the label reads "Height: 7m".
                heightLabel.Text = "Height: " + (followObject.position.y / 2.0f).ToString("F0") + "m";
            }
        }
        //at start position all the time......
        else
        {
            tempPos = new Vector3(-25f, 1.1f, _transform.position.z);
        }
    }
        else if(menuManager.menuMode == true)
        {
            //follow the camera point;
            tempPos = menuFollowPoint.position;
        }
        // In FixedUpdate Time.deltaTime is the fixed step. At 0.02 s, dampTime 4 closes 8% of the
        // gap per step, while 100 gives t = 2, which Lerp clamps to 1, so the camera snaps to the
        // target.
        _transform.position = Vector3.Lerp(_transform.position, tempPos, dampTime * Time.deltaTime);
    }
}
