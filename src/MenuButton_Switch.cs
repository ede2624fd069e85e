/*
 * Makes a button act like one choice in a group: on the frame it turns active it turns off every
 * listed button, and hasSwitched stops that from repeating until it turns off.
 */
using UnityEngine;

public class MenuButton_Switch : MonoBehaviour
{

    public GameObject[] otherButtons;
    private bool hasSwitched;

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<MenuButton>().isActive)
        {
            if (!hasSwitched)
            {
                hasSwitched = true;
                for (int i = 0; i < otherButtons.Length; i++)
                {
                    otherButtons[i].GetComponent<MenuButton>().isActive = false;
                }
            }
        }
        else
        {
            hasSwitched = false;
        }
    }
}
