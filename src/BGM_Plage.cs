using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// After the intro, hands control to BGM_Player; otherwise plays the boat arrival sounds first.
/// </summary>
public class BGM_Plage : MonoBehaviour
{
    List<int> playingSounds = new List<int>();
    private void Start()
    {
        if(Dat_Game.Intro)
        {
            // BGM_Player must start disabled on this object, or its Start would run during the
            // intro too.
            this.GetComponent<BGM_Player>().enabled = true;
        }
        else
        {
            StartCoroutine(Intro());
        }
    }
    IEnumerator Intro()
    {
        playingSounds = SoundManager.Instance.GetCurrentSFXID();
        // Goes over a copy, because the loop removes items from the manager's list.
        foreach (int clip in playingSounds.ToList())
        {
            SoundManager.Instance.StopBGM(clip);
            SoundManager.Instance.currentSFXID.Remove(clip);// While parsing won't work out
        }
        SoundManager.Instance.Play(58);//boat song effect
        SoundManager.Instance.Play(59);//boat effect (motor)

        // Lets the boat sounds play for 4.5 seconds before the beach loops start.
        yield return new WaitForSeconds(4.5f);
        SoundManager.Instance.Play(24, true);//son
        SoundManager.Instance.Play(25, true);//avant la fin de la mus, lancer ça
    }
}
