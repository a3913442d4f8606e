/*
 * Waits sixteen seconds, then plays music track 23 if nothing is playing. Destroying the object
 * cancels a pending wait and stops any music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGM_Bat_A_Int_B : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(ZoukMachine());
    }
    
    void OnDestroy()
    {
        StopAllCoroutines();
        SoundManager.Instance.StopMusic();
    }

    IEnumerator ZoukMachine()
    {
        yield return new WaitForSeconds(16);

        if(!SoundManager.Instance.isMusicPlaying())
        {
            SoundManager.Instance.PlayMusic(23, false);
        }
    }
}
