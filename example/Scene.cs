// Plays Unity's part for one scene: makes its objects, fills their public fields as the scene would,
// and sends Awake, Start and Update to them as the engine does.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class Scene
{
    public readonly List<GameObject> objects = new List<GameObject>();

    public readonly List<GUITexture> buttons = new List<GUITexture>();

    public readonly Store_RS shop;

    public readonly MenuManager menu;

    public readonly GunSelection gunSelection;

    public Scene(string level, RuntimePlatform platform)
    {
        Application.loadedLevelName = level;
        Application.platform = platform;
        shop = Add<Store_RS>("Shop");
        menu = Add<MenuManager>("Menu");
        menu.unlockAllLevels = shop.Btn_Buy_UnlockAllLevels;
        menu._sideUnlockLevelsPopup = shop.Btn_Buy_UnlockAllSidePopUpLevels.gameObject.AddComponent<SidePopup>();
        gunSelection = Add<GunSelection>("GunSelection");
        Add<UnlockALLLevelsAndGuns>(gunSelection.gameObject);
        gunSelection.shopUI = new GameObject("ShopUI");
        gunSelection.gunLocks = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            gunSelection.gunLocks[i] = new GameObject("GunLock" + (i + 1));
            gunSelection.gunLocks[i].SetActive(i > 0);
        }
        Add<MenuAd>("MenuAd");
        Add<InGameAd>("InGameAd");
    }

    private T Add<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject gameObject = new GameObject(name);
        objects.Add(gameObject);
        return Add<T>(gameObject);
    }

    // Adds the script and gives each of its Btn_ GUITexture fields a button of that name, laid out in rows.
    private T Add<T>(GameObject gameObject) where T : MonoBehaviour, new()
    {
        T script = gameObject.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(GUITexture) && field.Name.StartsWith("Btn_"))
            {
                GUITexture button = new GameObject(field.Name).AddComponent<GUITexture>();
                button.pixelInset = new Rect(buttons.Count % 4 * 200, buttons.Count / 4 * 100, 180, 80);
                buttons.Add(button);
                field.SetValue(script, button);
            }
        }
        return script;
    }

    public void Start()
    {
        Send("Awake");
        Send("Start");
    }

    // One frame with the mouse pressed at x, y.
    public void Tap(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseButtonDown = true;
        Send("Update");
        Input.mouseButtonDown = false;
    }

    private void Send(string message)
    {
        foreach (GameObject gameObject in objects)
        {
            if (gameObject.activeInHierarchy)
            {
                gameObject.SendMessage(message);
            }
        }
    }
}
