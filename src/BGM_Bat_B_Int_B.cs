/*
 * Brings the tracked looping sounds in line with the scene's BGMToPlay list at start. Every
 * tracked ID not in the list is stopped, and every listed ID not yet tracked is started as a loop.
 * Leaving the scene stops the music if an ID is set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;

public class BGM_Bat_B_Int_B : MonoBehaviour
{

    public List<int> BGMToPlay = new List<int>();

    // Start is called before the first frame update
    void Start()
    {
        // Sounds that are playing but not wanted here.
        List<int> toStop = SoundManager.Instance.GetCurrentSFXID().Except(BGMToPlay).ToList();

        foreach (int i in toStop)
        {
            SoundManager.Instance.StopBGM(i);
            SoundManager.Instance.currentSFXID.Remove(i);
        }

        // Example: tracked {3,5} and list {5,7}. ID 3 was stopped above, only 7 starts here, and 5
        // keeps playing without a restart.
        List<int> toStart = BGMToPlay.Except(SoundManager.Instance.GetCurrentSFXID()).ToList();

        foreach (int i in toStart)
        {
            SoundManager.Instance.Play(i, true);
        }
    }

    void OnDestroy()
    {
        StopAllCoroutines();

        if(SoundManager.Instance.GetCurrentMusicID() != 0)
            SoundManager.Instance.StopMusic();
    }
}
