/*
 * Chooses the visible map from SceneCtrl.visType each frame: the stream map for any positive type,
 * the other map for type 0, and neither for a negative type.
 */
using UnityEngine;

public class MenuMapSwitch : MonoBehaviour
{
    public GameObject streamMap;
    public GameObject conMap;
    void Awake()
    {
        streamMap.SetActive(false);
        conMap.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        if (SceneCtrl.visType > 0)
        {
            streamMap.SetActive(true);
            conMap.SetActive(false);
        }
        else if (SceneCtrl.visType == 0)
        {
            streamMap.SetActive(false);
            conMap.SetActive(true);
        }
        else
        {
            streamMap.SetActive(false);
            conMap.SetActive(false);
        }
    }
}
