/*
 * Editor-created asset grouping prefab and sprite references. The two sprite arrays are looked up
 * by index.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DataPrefabs", menuName = "Data Prefabs")]
public class Dat_Prefabs : ScriptableObject
{
    public GameObject cursorNope;

    public GameObject herbes;

    public Sprite[] objets_sprites;

    public Sprite livre_sprite;
    public Sprite[] note_thumb;
}
