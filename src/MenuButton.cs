/*
 * Toggles isActive when a "Pointer" collider is inside the trigger and SceneCtrl reports the
 * trigger pulled, and shows hover and click highlight objects. While active, it records itself in
 * SceneCtrl as the current system, mode, visualisation or map button, as its flags say. Other
 * scripts read and write isActive to react to the button or reset it.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour
{
    public GameObject hovering;
    public GameObject click;
    private bool isCollided;
    public bool isActive;
    private bool hasClicked;
    public bool talkToCtrl;
    public bool isSystem;
    public bool isMode;
    public bool isVis;
    public bool isMap;

    void Awake()
    {
        if (hovering)
        {
            hovering.SetActive(false);
        }
        if (click)
        {
            click.SetActive(false);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Only the pointer turns on the hover, but any collider leaving clears it.
        if (other.gameObject.tag == "Pointer" && !isCollided)
        {
            if (hovering)
            {
                hovering.SetActive(true);
            }
            isCollided = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (hovering)
        {
            hovering.SetActive(false);
        }
        isCollided = false;
    }

    void OnDisable()
    {
        // Clears hover state on disable, so a button that is enabled again does not toggle from an
        // old collision.
        if (hovering)
        {
            hovering.SetActive(false);
        }
        isCollided = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isCollided && SceneCtrl.triggerPulled)
        {
            // hasClicked latches each press, so a held trigger toggles once. The latch clears when
            // the trigger is released or the pointer leaves.
            if (!hasClicked)
            {
                hasClicked = true;
                isActive = !isActive;
            }
        }
        else
        {
            hasClicked = false;
        }

        // SceneCtrl registration sits inside this check, so a button with no click object never
        // registers itself.
        if (click)
        {
            if (isActive)
            {
                click.SetActive(true);
                if (isSystem)
                {
                    SceneCtrl.activeSystemButton = this.gameObject;
                }
                if (isMode)
                {
                    SceneCtrl.activeModeButton = this.gameObject;
                }
                if (isVis)
                {
                    SceneCtrl.activeVisButton = this.gameObject;
                }
                if (isMap)
                {
                    SceneCtrl.activeMapButton = this.gameObject;
                }
            }
            else
            {
                click.SetActive(false);
            }
        }


    }
}
