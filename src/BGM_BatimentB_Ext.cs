using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;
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
        List<int> toPlay = new List<int>();
        //Says : FOR THE CURRENT SOUND IN THE shMANAGER, IS THE SOUND IN THE CURRENT SOUND TO PLAY TOO?
        toPlay =  Enumerable.ToList(Enumerable.Except(SoundManager.Instance.GetCurrentSFXID(),BGMToPlay));//Remove while parsing
        //Kill them if not in list
        foreach (int clipID in toPlay)//When foreach starts, the list cannot be changed
        {
            SoundManager.Instance.StopBGM(clipID);
            // Also removes one more copy of the ID, in case one is left after StopBGM.
            SoundManager.Instance.currentSFXID.Remove(clipID);
        }
        List<int> toKill = new List<int>();
        //Says : FOR THE CURRENT SOUND TO PLAY, IS THE SOUND IN THE CURRENT SOUND THE MANAGER ?
        toKill = Enumerable.ToList(Enumerable.Except(BGMToPlay, SoundManager.Instance.GetCurrentSFXID()));//Remove while parsing
        //Start them if not in list
        foreach (int clipID in toKill)//When foreach starts, the list cannot be changed
        {
            SoundManager.Instance.Play(clipID, true);
        }
        // Music 21 plays only on the first visit after the waterfall is dried, and never cuts off
        // music already playing.
        if(Dat_Game.cascadeAssechee && !Dat_Game.wentIntoBatBExt && !SoundManager.Instance.isMusicPlaying())
        {
            SoundManager.Instance.PlayMusic(21);
            Dat_Game.wentIntoBatBExt = true;
        }
        if(!Dat_Game.cascadeAssechee)
        {
            List<int> listClipToTest = new List<int>();
            listClipToTest = SoundManager.Instance.GetCurrentSFXID();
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
