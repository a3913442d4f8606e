using UnityEngine;

/// <summary>
/// Each frame, mirrors TrappeABatimentA into the Animator's Open flag and into whether ClefB is
/// active, so the key is shown only while the hatch is open.
/// </summary>
public class State_TrappeABatimentA : MonoBehaviour
{
    public GameObject ClefB;
    public ParticleSystem[] particles;

    void Update()
    {
        if (Dat_Game.TrappeABatimentA)
        {
            GetComponent<Animator>().SetBool("Open", true);
            ClefB.SetActive(true);
        }
        else
        {
            GetComponent<Animator>().SetBool("Open", false);
            ClefB.SetActive(false);
        }
    }

    /// <summary>
    /// Plays each particle system in particles, then sound 20.
    /// </summary>
    private void PlaySFX()
    {
        foreach (ParticleSystem particle in particles)
        {
            particle.Play();
        }
        SoundManager.Instance.Play(20, false);
    }
}
