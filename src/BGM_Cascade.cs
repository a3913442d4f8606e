/*
 * Starts looping sound 27 unless Dat_Game.cascadeAssechee is set. Eight seconds after start, plays
 * music 25 once if wentIntoCascade is still false and no music is playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGM_Cascade : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(MusicCascade());
        if(!Dat_Game.cascadeAssechee)
        {
            SoundManager.Instance.Play(27, true);
        }
    }

    /// <summary>
    /// Stopping coroutines first keeps a pending MusicCascade from starting music after this object
    /// is gone; music is faded out only when 25 is current.
    /// </summary>
    void OnDestroy()//Stop Musics when gone
    {
        StopAllCoroutines();
        if(SoundManager.Instance.GetCurrentMusicID() == 25)
        {
            SoundManager.Instance.StopMusic();
        }
    }

    IEnumerator MusicCascade()
    {
        yield return new WaitForSeconds(8f);
        if (!Dat_Game.wentIntoCascade && !SoundManager.Instance.isMusicPlaying())
        {
            SoundManager.Instance.PlayMusic(25);
            Dat_Game.wentIntoCascade = true;
        }
    }
}
