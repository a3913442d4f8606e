using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// On scene start, brings the manager's looping sounds in line with BGMToPlay, then handles this
/// spot's one-time music and the sound that plays only while the waterfall is not dried up.
/// </summary>
public class BGM_BatimentB_Ext : MonoBehaviour
{
    public List<int> BGMToPlay = new List<int>();

    void Start()
    {
        // The sounds the manager plays that are not in BGMToPlay.
        List<int> toStop = SoundManager.Instance.GetCurrentSFXID().Except(BGMToPlay).ToList();//Remove while parsing
        //Kill them if not in list
        foreach (int clipID in toStop)//When foreach starts, the list cannot be changed
        {
            SoundManager.Instance.StopBGM(clipID);
            // Also removes one more copy of the ID, in case one is left after StopBGM.
            SoundManager.Instance.currentSFXID.Remove(clipID);
        }
        // The sounds in BGMToPlay that the manager does not play.
        List<int> toStart = BGMToPlay.Except(SoundManager.Instance.GetCurrentSFXID()).ToList();//Remove while parsing
        //Start them if not in list
        foreach (int clipID in toStart)//When foreach starts, the list cannot be changed
        {
            SoundManager.Instance.Play(clipID, true);
        }
        // Music 21 plays only on the first visit after the waterfall is dried, and never cuts off
        // music already playing.
        if(Dat_Game.cascadeAssechee && !Dat_Game.wentIntoBatBExt && !SoundManager.Instance.isMusicPlaying())
        {
            SoundManager.Instance.PlayMusic((int)Dat_Sound.music.BatimentB);
            Dat_Game.wentIntoBatBExt = true;
        }
        if(!Dat_Game.cascadeAssechee)
        {
            List<int> listClipToTest = SoundManager.Instance.GetCurrentSFXID();
            // Stops as soon as sound 39 is found, so it is never started twice.
            foreach (int item in listClipToTest)
            {
                if(item == 39)
                {
                    return;
                }
            }
            SoundManager.Instance.Play(39, true);
        }
    }
}
