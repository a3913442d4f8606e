using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//J'ai changé le fade de transition entre scène en un fade in et fade out. Le fade-in est le début du script, le fade out est au transition script && dans le changement scene.
public class Fade : MonoBehaviour
{
    public GameObject panel;
    private Image panelImg;
    /// <summary>
    /// The colour channels are near black, and alpha starts fully covering.
    /// </summary>
    Color alpha = new Color32(1, 1, 1, 255);

    void Start()
    {
        GameObject background = Instantiate(panel, GameObject.FindGameObjectWithTag("Canvas").transform);
        panelImg = background.GetComponent<Image>();
        if (Dat_Game.Intro)
        {
            StartCoroutine(FadeIn());
        }
        else
        {
            panelImg.color = new Color32(1, 1, 1, 0);
            // Before the intro only the Plage scene starts music 11 here.
            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Plage")
            {
                SoundManager.Instance.PlayMusic(11);
            }
        }
    }

    IEnumerator FadeIn()
    {
        while (alpha.a > 0)
        {
            // About one second to clear. It uses scaled time, so it stops while paused.
            alpha.a -= Time.deltaTime;
            panelImg.color = alpha;
            yield return null;
        }
    }
}
