/*
 * Turns this object's MenuButton off whenever the component is disabled.
 */
using UnityEngine;

public class MenuButton_Reset : MonoBehaviour
{
    void OnDisable()
    {
        GetComponent<MenuButton>().isActive = false;
    }
}
