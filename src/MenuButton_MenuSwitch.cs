/*
 * Flips between the visualise menu and the product menu when the trigger is pulled while either
 * arrow reports the pointer over it. The visualise menu shows first, because visMenuActive starts
 * true and Start hides the product menu.
 */
using UnityEngine;

public class MenuButton_MenuSwitch : MonoBehaviour
{
    public GameObject leftArrow;
    public GameObject rightArrow;

    public GameObject visualizeMenu;
    public GameObject productMenu;

    private bool hasSwitched;
    private bool visMenuActive = true;
    // Start is called before the first frame update
    void Start()
    {
        productMenu.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (leftArrow.GetComponent<MenuButton_Hover>().isCollided || rightArrow.GetComponent<MenuButton_Hover>().isCollided)
        {
            // hasSwitched stops a held trigger from flipping the menus every frame. It only clears
            // while an arrow is hovered and the trigger is up.
            if (SceneCtrl.triggerPulled && !hasSwitched)
            {
                hasSwitched = true;
                MenuSwitch();
            }
            if (!SceneCtrl.triggerPulled)
            {
                    hasSwitched = false;
            }
        }
    }

    public void MenuSwitch()
    {
        visMenuActive = !visMenuActive;
        if (visMenuActive)
        {
            visualizeMenu.SetActive(true);
            productMenu.SetActive(false);
        }
        else
        {
            visualizeMenu.SetActive(false);
            productMenu.SetActive(true);
        }
    }
}
