using UnityEngine;

public class Introduction : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Once the intro has run, later loads of this scene skip it by destroying the object at
        // once.
        if (Dat_Game.Intro)
        {
            Cinematique();
        }
    }

    public void Cinematique()
    {
        Destroy(this.gameObject);
    }

    void SFX ()
    {
        SoundManager.Instance.Play(70, false);
    }

    /// <summary>
    /// Set on destroy so that any way of removing the object marks the intro as seen.
    /// </summary>
    void OnDestroy()
    {
        Dat_Game.Intro = true;
    }
}
