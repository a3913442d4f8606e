/*
 * Editor-created asset holding the sound-effect and music clip arrays.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DataSounds", menuName = "Data Sounds")]
public class Dat_Sounds : ScriptableObject
{
    public AudioClip[] AudioSFX;
    public AudioClip[] AudioMusic;
}
