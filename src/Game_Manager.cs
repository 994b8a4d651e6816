using UnityEngine;

/// <summary>
/// Level-side manager. A level sets isLevel_Continue when the player goes on to the store, so
/// Menu_Manager.Start opens the store instead of the menu.
/// </summary>
public class Game_Manager : MonoBehaviour {

    public static bool isLevel_Continue;
}
