using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine;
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
        List<int> toPlay = new List<int>();
        //Says : FOR THE CURRENT SOUND IN THE shMANAGER, IS THE SOUND IN THE CURRENT SOUND TO PLAY TOO?
        toPlay = Enumerable.ToList(Enumerable.Except(SoundManager.Instance.GetCurrentSFXID(), BGMToPlay));//Remove while parsing
        //Kill them if not in list
        foreach (int clipID in toPlay)//When foreach starts, the list cannot be changed
        {
            SoundManager.Instance.StopBGM(clipID);
            SoundManager.Instance.currentSFXID.Remove(clipID);
        }
        List<int> toKill = new List<int>();
        //Says : FOR THE CURRENT SOUND TO PLAY, IS THE SOUND IN THE CURRENT SOUND THE MANAGER ?
        toKill = Enumerable.ToList(Enumerable.Except(BGMToPlay, SoundManager.Instance.GetCurrentSFXID()));//Remove while parsing
        //Start them if not in list
        foreach (int clipID in toKill)//When foreach starts, the list cannot be changed
        {
            SoundManager.Instance.Play(clipID, loopBGM);
        }
    }
}
