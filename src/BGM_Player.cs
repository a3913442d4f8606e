using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//Let's just say this lets the sound script smoothly play the sound
public class BGM_Player : MonoBehaviour
{
    public bool stopMusic;
    public int MusicToPlay;
    public List<int> BGMToPlay = new List<int>();
    public bool loopBGM = true;

    private void Start()
    {
        if(stopMusic)
        {
            SoundManager.Instance.StopMusic();
        }
        // 0 means no music for this scene.
        if (MusicToPlay != 0)
        {
            // Here the music plays once, because PlayMusic defaults to no loop.
            SoundManager.Instance.PlayMusic(MusicToPlay);
        }
        // The sounds the manager plays that are not in BGMToPlay.
        List<int> toStop = SoundManager.Instance.GetCurrentSFXID().Except(BGMToPlay).ToList();//Remove while parsing
        //Kill them if not in list
        foreach (int clipID in toStop)//When foreach starts, the list cannot be changed
        {
            SoundManager.Instance.StopBGM(clipID);
            SoundManager.Instance.currentSFXID.Remove(clipID);
        }
        // The sounds in BGMToPlay that the manager does not play.
        List<int> toStart = BGMToPlay.Except(SoundManager.Instance.GetCurrentSFXID()).ToList();//Remove while parsing
        //Start them if not in list
        foreach (int clipID in toStart)//When foreach starts, the list cannot be changed
        {
            SoundManager.Instance.Play(clipID, loopBGM);
        }
    }
}
