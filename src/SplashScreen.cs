/*
 * Goes to the Menu scene when the splash video reaches its end. A 4-second timer also loads Menu
 * in case the video never finishes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class SplashScreen : MonoBehaviour
{
    private VideoPlayer video;


    void Start()
    {
        video = GetComponent<VideoPlayer>();

        video.loopPointReached += EndReached;

        Invoke("PanicEnd", 4); // en cas de crash de la vidéo.
        
    }

    void EndReached(VideoPlayer vp)
    {
        SceneManager.LoadScene("Menu");
    }

    void PanicEnd ()
    {
        SceneManager.LoadScene("Menu");
    }
}
