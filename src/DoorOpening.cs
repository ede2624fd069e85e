using UnityEngine;

/// <summary>
/// Door that swings open on a trigger pull while the pointer is inside its collider, and closes on
/// the next pull.
/// </summary>
public class DoorOpening : MonoBehaviour
{
    private bool hasOpened;
    private bool isCollided;
    public bool inwardTurn = true;
    private Vector3 rotationBase;
    private Vector3 rotationOpen;
    private Vector3 rotationClose;
    private float currentZ;
    private float doorModifier; //to switch between inward and outward turn
    private float rotationCheck;

    public GameObject hovering;
    private bool isSwinging;
    private bool hasClicked;
    // Start is called before the first frame update
    void Start()
    {
        hovering.SetActive(false);
        // rotation.z is the quaternion component, not an angle in degrees; it only serves as the
        // rotation axis's z part here.
        currentZ = transform.rotation.z;
        rotationBase = new Vector3(0, 0, currentZ);
        if (inwardTurn)
        {
            doorModifier = -1;
        }
        else
        {
            doorModifier = 1;
        }
        // Open and close axes point in opposite z directions, so each opening step is undone by
        // one closing step.
        rotationOpen = new Vector3(0, 0, (currentZ + doorModifier));
        rotationClose = new Vector3(0, 0, currentZ + doorModifier * -1);
    }

    // Update is called once per frame
    void Update()
    {
        // A swing cannot be retriggered until the current one finishes, since isSwinging must be
        // false first; hasClicked holds until the trigger is released or the pointer leaves, so a
        // held trigger swings once.
        if (SceneCtrl.triggerPulled && isCollided && !isSwinging && !hasClicked)
        {
            isSwinging = true;
        }
        hasClicked = SceneCtrl.triggerPulled && isCollided;

        if (isSwinging)
        {
            if (!hasOpened) //if the door has yet to open, move the door up to 45 degrees
            {
                // 45 steps of 2 degrees give a 90-degree swing, one step per frame; rotationCheck
                // counts steps, not degrees.
                if (rotationCheck < 45)
                {
                    transform.Rotate(rotationOpen, 2.0f);
                    rotationCheck += 1;
                    isSwinging = true;
                }
                else
                {
                    hasOpened = true;
                    isSwinging = false;
                }
            }

            else if (hasOpened) //if the door has already opened, close the door
            {
                if (rotationCheck > 0)
                {
                    transform.Rotate(rotationClose, 2.0f);
                    rotationCheck -= 1;
                    isSwinging = true;
                }
                else
                {
                    hasOpened = false;
                    isSwinging = false;
                }
            }
        }



    }

    private void OnTriggerEnter(Collider other)
    {
        hovering.SetActive(true);
        isCollided = true;
    }

    private void OnTriggerExit(Collider other)
    {
        hovering.SetActive(false);
        isCollided = false;
    }
}
