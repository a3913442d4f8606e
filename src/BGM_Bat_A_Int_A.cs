/*
 * Three seconds after the scene starts, plays music track 13 once, but only if the bedroom flag is
 * unset and no other music is playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGM_Bat_A_Int_A : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(MusicChambre());
    }

    IEnumerator MusicChambre()
    {
        yield return new WaitForSeconds(3);

        if(!Dat_Game.wentIntoChambre && !SoundManager.Instance.isMusicPlaying())
        {
            SoundManager.Instance.PlayMusic(13, false);

            // The flag is saved by SaveScript, so the track does not start again on later visits
            // or after a load.
            Dat_Game.wentIntoChambre = true;
        }
    }
}
