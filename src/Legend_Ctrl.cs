/*
 * Shows a colour legend while a visualisation button is active and the visual type is not 2, and
 * swaps the legend's material when the type changes. Each frame it keeps the legend at the
 * player's horizontal position and yaw, at the hub's height.
 */
using UnityEngine;

public class Legend_Ctrl : MonoBehaviour
{
    public Material[] legendMats;
    public GameObject legendHolder;
    public GameObject legend;

    public GameObject playerReference;
    public GameObject playerHub;
    private float y;

    /// <summary>
    /// matCheck starts at 1, so a visual type of 1 at start keeps the legend's initial material
    /// until the type changes.
    /// </summary>
    private int matCheck = 1;
    private int matSwitch = 1;

    void Awake()
    {
        legendHolder.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (SceneCtrl.activeVisButton && SceneCtrl.activeVisButton.GetComponent<MenuButton>().isActive && SceneCtrl.visType != 2)
        {
            legendHolder.SetActive(true);
        }
        else
        {
            legendHolder.SetActive(false);
        }

        if (matCheck != SceneCtrl.visType)
        {
            LegendMatChange();
        }

        // Only yaw is copied, so the legend turns with the player but stays upright.
        transform.rotation = Quaternion.Euler(0, playerReference.transform.eulerAngles.y, 0);
        transform.position = new Vector3(playerReference.transform.position.x, playerHub.transform.position.y, playerReference.transform.position.z);
    }

    public void LegendMatChange()
    {
        matCheck = SceneCtrl.visType;
        matSwitch = matCheck;
        // Types above 2 shift down one slot, so type 3 uses legendMats[2] and type 1 uses
        // legendMats[1]. An index outside the array leaves the material unchanged.
        if (SceneCtrl.visType > 2)
        {
            matSwitch -= 1; //since there are no density legends, this bumps down the array array
        }
        if (matSwitch >= 0 && matSwitch < legendMats.Length)
        {
            legend.GetComponent<MeshRenderer>().material = legendMats[matSwitch];
        }
    }
}
