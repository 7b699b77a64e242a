/*
 * Keeps the gun screen's shop panel and per-gun lock objects, and sets each lock from the
 * StaticVariables flags.
 */
using UnityEngine;

public class GunSelection : MonoBehaviour
{
    public static GunSelection Instance;

    public GameObject shopUI;

    public GameObject[] gunLocks;

    private void Awake()
    {
        Instance = this;
    }

    public void DisableShopUI()
    {
        shopUI.SetActive(value: false);
    }

    public void CheckGunsStatus()
    {
        string[] flags = StaticVariables._unlockedGuns.Split('_');
        for (int i = 0; i < gunLocks.Length; i++)
        {
            // Parts map to locks by index, so "1_0_0_0_0_0" hides the first lock and shows the
            // rest; fewer parts than locks throws.
            gunLocks[i].SetActive(flags[i] != "1");
        }
    }
}
