/*
 * Asset for one achievement: unlocked and hidden flags, two icons, and per-language name and
 * description arrays.
 */
using UnityEngine;

[CreateAssetMenu]
public class Achievement : ScriptableObject
{
    public bool             ach_unlocked;
    public bool             ach_hidden;
    public Sprite           ach_icon_locked;
    public Sprite           ach_icon_unlocked;
    public string[]         ach_name;
    public string[]         ach_desc;
}
