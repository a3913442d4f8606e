/*
 * Shows translation[Language] in this object's Text, and polls PlayerPrefs on every frame to swap
 * the text when the saved language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslateText : MonoBehaviour
{
    public string[] translation;
    private int currentLanguage;

    void Start()
    {
        currentLanguage = PlayerPrefs.GetInt("Language");
        // The saved language index must be inside translation; 0 is used when none is saved.
        GetComponent<Text>().text = translation[currentLanguage];
    }

    void Update()
    {
        if (PlayerPrefs.GetInt("Language") != currentLanguage)
        {
            currentLanguage = PlayerPrefs.GetInt("Language");
            GetComponent<Text>().text = translation[currentLanguage];
        }
    }
}
