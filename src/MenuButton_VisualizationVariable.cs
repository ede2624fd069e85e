/*
 * Copies this button's values into SceneCtrl's static settings once each time its MenuButton turns
 * active. A field left at -1 leaves that setting as it is, so one button can change only the
 * visual type while another sets system and map. Other scripts read visType from SceneCtrl every
 * frame.
 */
using UnityEngine;

public class MenuButton_VisualizationVariable : MonoBehaviour
{
    public int systemType = -1;
    public int modeType = -1;
    public int visType = -1;
    public int mapLocation = -1;
    private bool valuesSet;

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<MenuButton>().isActive)
        {
            if (!valuesSet)
            {
                valuesSet = true;

                if (systemType > -1) //accept non-negative values, else keep unchanged
                {
                    SceneCtrl.systemType = systemType;
                }
                if (modeType > -1)
                {
                    SceneCtrl.modeType = modeType;
                }
                if (visType > -1)
                {
                    SceneCtrl.visType = visType;
                }
                if (mapLocation > -1)
                {
                    SceneCtrl.mapLocation = mapLocation;
                }
            }
        }
        else
        {
            valuesSet = false;
        }
    }
}
