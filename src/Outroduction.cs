using UnityEngine;
using UnityEngine.SceneManagement;

public class Outroduction : MonoBehaviour
{
    // Start is called before the first frame update
    public void Start()
    {
    }

    public void GoToMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    public void Poum()
    {
        SoundManager.Instance.Play(93);
        SoundManager.Instance.Play(95);
    }
}
