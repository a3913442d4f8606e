/*
 * Works like the other scene sound setups: it stops tracked sounds that are not in BGMToPlay and
 * starts the missing ones through the assigned mixer group. While the waterfall is not dried up,
 * it also makes sure loop 39 is running. After sixteen seconds, it plays music track 24 if nothing
 * is playing and the waterfall is still not dried.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;

public class BGM_Batiment_B_Int : MonoBehaviour
{
    public AudioMixerGroup mixer;

    public List<int> BGMToPlay = new List<int>();

    // Start is called before the first frame update
    void Start()
    {
        List<int> toStop = SoundManager.Instance.GetCurrentSFXID().Except(BGMToPlay).ToList();

        foreach (int i in toStop)
        {
            SoundManager.Instance.StopBGM(i);
            SoundManager.Instance.currentSFXID.Remove(i);
        }

        List<int> toStart = BGMToPlay.Except(SoundManager.Instance.GetCurrentSFXID()).ToList();

        foreach (int i in toStart)
        {
            SoundManager.Instance.Play(i, true, mixer);
        }

        if (!Dat_Game.cascadeAssechee)
        {
            // Checks that 39 is not already tracked, so a second copy of the loop is not started.
            List<int> all = SoundManager.Instance.GetCurrentSFXID();

            foreach (int i in all)
            {
                if (i == 39)
                    return;
            }

            SoundManager.Instance.Play(39, true);
        }

        StartCoroutine(ZoukMachine());
    }
    
    void OnDestroy()
    {
        StopAllCoroutines();

        if (SoundManager.Instance.GetCurrentMusicID() != 0)
            SoundManager.Instance.StopMusic();
    }

    IEnumerator ZoukMachine()
    {
        yield return new WaitForSeconds(16);

        // The waterfall flag is checked again after the wait, because it may have changed during
        // those sixteen seconds.
        if(!SoundManager.Instance.isMusicPlaying() && !Dat_Game.cascadeAssechee)
        {
            SoundManager.Instance.PlayMusic(24, false);
        }
    }
}
