/*
 * Slides sceneShift along X by shiftAmount while this object's MenuButton is active, and slides it
 * back when the button turns off.
 */
using UnityEngine;

public class MenuButton_MoveUser : MonoBehaviour
{
    public GameObject sceneShift;
    public float shiftAmount;
    private bool hasMoved;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // hasMoved applies each shift once per activation: with shiftAmount 2 and X at 5, the
        // object goes to 3 and later returns to 5 rather than drifting every frame.
        if (GetComponent<MenuButton>().isActive && !hasMoved)
        {
            hasMoved = true;
            sceneShift.transform.position = new Vector3(sceneShift.transform.position.x - shiftAmount, sceneShift.transform.position.y, sceneShift.transform.position.z);
        }
        if (!GetComponent<MenuButton>().isActive && hasMoved)
        {
            hasMoved = false;
            sceneShift.transform.position = new Vector3(sceneShift.transform.position.x + shiftAmount, sceneShift.transform.position.y, sceneShift.transform.position.z);
        }
    }
}
