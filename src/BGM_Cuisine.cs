/*
 * Sixteen seconds after start, plays music 28 if no music is playing. On destroy, the pending wait
 * is cancelled and any current music is stopped, whatever its ID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGM_Cuisine : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(ZoukMachine());
    }

    void OnDestroy()//Stop Musics when gone
    {
        StopAllCoroutines();
        SoundManager.Instance.StopMusic();
    }

    IEnumerator ZoukMachine()
    {
        yield return new WaitForSeconds(16f);//Fin de la musique du dish
        if(!SoundManager.Instance.isMusicPlaying())
        {
            SoundManager.Instance.PlayMusic(28);
        }
    }
}
