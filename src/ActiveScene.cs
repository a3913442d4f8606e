using UnityEngine;

/// <summary>
/// Remembers the scene the pause menu left, so the menu can send the player back to it.
/// </summary>
public class ActiveScene : MonoBehaviour
{
    public static string activename;
}
