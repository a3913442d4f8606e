/*
 * Plays music 26 on start while wentIntoRocherInt is false and no music is playing. On destroy,
 * stops music only if 26 is still current, so other music is left alone.
 */
using UnityEngine;

public class BGM_Rocher_Int : MonoBehaviour
{
    void Start()
    {
        if (!Dat_Game.wentIntoRocherInt && !SoundManager.Instance.isMusicPlaying())
        {
            SoundManager.Instance.PlayMusic(26);
            Dat_Game.wentIntoRocherInt = true;
        }
    }

    void OnDestroy()//Stop Musics when gone
    {
        if (SoundManager.Instance.GetCurrentMusicID() == 26)
        {
            SoundManager.Instance.StopMusic();
        }
    }
}
