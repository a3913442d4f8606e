/*
 * On start, plays music 12 only if Dat_Game.wentIntoCabanePlage is false and no music is playing,
 * then sets that flag; looping sound 25 always starts through vaguesMix.
 */
using UnityEngine;
using UnityEngine.Audio;

public class BGM_CabanePlage : MonoBehaviour
{
    public AudioMixerGroup vaguesMix;

    void Start()
    {
        if (!Dat_Game.wentIntoCabanePlage && !SoundManager.Instance.isMusicPlaying())
        {
            SoundManager.Instance.PlayMusic(12);
            Dat_Game.wentIntoCabanePlage = true;
        }
        SoundManager.Instance.Play(25, true, vaguesMix);
    }

    void Update()
    {
        
    }
}
