/*
 * Ties a target object's visibility to this object's MenuButton. With unHideFirst the target shows
 * while the button is active; otherwise it hides while the button is active.
 */
using UnityEngine;

public class MenuButton_RevealHide : MonoBehaviour
{
    public GameObject objects;
    public bool unHideFirst = true;
    // Start is called before the first frame update
    void Start()
    {
        // Only the unHideFirst case hides at start; the reverse case keeps its state until the
        // first Update.
        if (unHideFirst)
        {
            objects.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (unHideFirst)
        {
            if (GetComponent<MenuButton>().isActive)
            {
                objects.SetActive(true);
            }
            else
            {
                objects.SetActive(false);
            }
        }
        else //reverse direction
        {
            if (GetComponent<MenuButton>().isActive)
            {
                objects.SetActive(false);
            }
            else
            {
                objects.SetActive(true);
            }
        }
    }

    void OnDisable()
    {
        // On disable, the target is hidden only for an unHideFirst button that is off.
        if (unHideFirst && !GetComponent<MenuButton>().isActive)
        {
            objects.SetActive(false);
        }
    }
}
