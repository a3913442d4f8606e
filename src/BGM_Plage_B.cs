/*
 * On start, plays music 16 only if Dat_Game.wentIntoPlageB is false and no music is playing, then
 * sets that flag.
 */
using UnityEngine;

public class BGM_Plage_B : MonoBehaviour
{
    void Start()
    {
        if (!Dat_Game.wentIntoPlageB && !SoundManager.Instance.isMusicPlaying())
        {
            SoundManager.Instance.PlayMusic(16);
            Dat_Game.wentIntoPlageB = true;
        }
    }

    void Update()
    {
        
    }
}
