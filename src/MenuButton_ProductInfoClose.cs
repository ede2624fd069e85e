using UnityEngine;

/// <summary>
/// Acts as a close button: once active, it turns itself and the parent button off in the same
/// frame.
/// </summary>
public class MenuButton_ProductInfoClose : MonoBehaviour
{
    public GameObject parentButton; //Both buttons are set here since the inspector doesn't show two MenuButton scripts
    
    void Update()
    {
        if (GetComponent<MenuButton>().isActive)
        {
            ProductInfoClose();
        }
    }

    public void ProductInfoClose()
    {
        GetComponent<MenuButton>().isActive = false;
        parentButton.GetComponent<MenuButton>().isActive = false;
    }

}
