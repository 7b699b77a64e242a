/*
 * Reverse hides the popup by deactivating its own game object.
 */
using UnityEngine;

public class SidePopup : MonoBehaviour
{
    public void Reverse()
    {
        gameObject.SetActive(false);
    }
}
