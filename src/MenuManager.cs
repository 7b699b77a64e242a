/*
 * Holds the menu's unlock-all button and side popup, and publishes itself through _menuManager on
 * Awake.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    public static MenuManager _menuManager;

    public GUITexture unlockAllLevels;

    public SidePopup _sideUnlockLevelsPopup;

    private void Awake()
    {
        _menuManager = this;
    }
}
