/*
 * Runs one scene from the console: builds and starts it for the level and platform in args, prints
 * each button's name and screen rect, then replays tap and button commands from standard input
 * until input ends.
 */
using System;
using System.Globalization;
using UnityEngine;

string level = args.Length > 0 ? args[0] : "MainMenu";
// Any second argument other than Android selects WindowsPlayer.
RuntimePlatform platform = args.Length < 2 || args[1] == "Android" ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer;
Scene scene = new Scene(level, platform);
scene.Start();
foreach (GUITexture button in scene.buttons)
{
    Console.WriteLine(button.gameObject.name + " " + button.GetScreenRect());
}
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 3 && words[0] == "tap")
    {
        // A dot is always the decimal point, and a number that fails to parse throws and ends the
        // program.
        scene.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
    }
    else if (words.Length == 2 && words[0] == "button")
    {
        if (scene.gunSelection.shopUI.activeInHierarchy)
        {
            scene.shop.OnButtonClick(int.Parse(words[1]));
        }
        else
        {
            Console.WriteLine("ShopUI is hidden");
        }
    }
    else if (words.Length > 0)
    {
        Console.WriteLine("expected: tap X Y, or button N");
    }
}
