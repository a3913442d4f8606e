/*
 * Writes the saved Language preference into the Language float of every Animator found in the
 * scene, once on Start and again each time the static Translation is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Translate : MonoBehaviour
{
    private static Animator[] anims;
    void Start()
    {
        anims = FindObjectsOfType<Animator>();
        foreach (Animator anim in anims)
        {
            // GetInt returns 0 when Language has never been saved, so index 0 is the default.
            anim.SetFloat("Language", PlayerPrefs.GetInt("Language"));
        }
    }


    public static void Translation()
    {
        anims = FindObjectsOfType<Animator>();
        foreach (Animator anim in anims)
        {
            anim.SetFloat("Language", PlayerPrefs.GetInt("Language"));
        }
    }
}
