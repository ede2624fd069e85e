/*
 * Shows a hover highlight while a "Pointer" collider is inside this trigger, and exposes
 * isCollided for other scripts to test. Any collider leaving clears it.
 */
using UnityEngine;

public class MenuButton_Hover : MonoBehaviour
{
    public GameObject hovering;
    public bool isCollided;
    // Start is called before the first frame update
    void Start()
    {
        hovering.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Pointer" && !isCollided)
        {
            hovering.SetActive(true);
            isCollided = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        hovering.SetActive(false);
        isCollided = false;
    }
}
