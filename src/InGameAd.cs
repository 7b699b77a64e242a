/*
 * On start, runs the in-game page ad actions on Android; on other platforms it only prints a
 * message.
 */
using UnityEngine;

public class InGameAd : MonoBehaviour
{
    private void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            gameConfigs.mee.runActions(gameConfigs.INGAME_page);
        }
        else
        {
            print("InGame Ad is Calling In PC");
        }
    }
}
