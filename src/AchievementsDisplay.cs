/*
 * Achievements screen. At start it sets each button's icon, every frame it shows the unlocked
 * count, and it fills in the title and description when a button is picked. Button order under
 * ach_buttons must match lesAchievements, because child i shows achievement i and buttonID indexes
 * the array directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AchievementsDisplay : MonoBehaviour
{
    public Text achievementTitle;
    public Text achievementDescription;
    public Text numberOfAchievements;

    /// <summary>
    /// Scratch counter that each Update rebuilds and then resets to zero, so it holds a value only
    /// during that call.
    /// </summary>
    public int numberAchievements;

    public Dat_Achievements dataAchievement;
    public Transform ach_buttons;

    // Start is called before the first frame update
    void Start()
    {
        // Icons are set once. A change to ach_unlocked while this screen is open does not refresh
        // them.
        for (int i = 0; i < dataAchievement.lesAchievements.Length; i++)
        {
            if (!dataAchievement.lesAchievements[i].ach_unlocked)
            {
                ach_buttons.GetChild(i).GetComponent<Image>().sprite = dataAchievement.lesAchievements[i].ach_icon_locked;
            }
            else
            {
                ach_buttons.GetChild(i).GetComponent<Image>().sprite = dataAchievement.lesAchievements[i].ach_icon_unlocked;
            }
        }
    }

    // Update is called once per frame
    public void Update()
    {
        foreach (Achievement item in dataAchievement.lesAchievements)
        {
            if (item.ach_unlocked)
            {
                numberAchievements++;
            }
        }
        switch (PlayerPrefs.GetInt("Language"))
        {
            case 0:

                // The total is fixed text. With 4 unlocked it reads "4/15 Unlocked" whatever the
                // array length.
                numberOfAchievements.text = numberAchievements + "/15 Unlocked";

                break;
            case 1:

                numberOfAchievements.text = numberAchievements + "/15 Obtenus";

                break;
            default:
                break;
        }

        numberAchievements = 0;
    }

    public void Back()
    {
        SceneManager.LoadScene("Menu");
    }

    public void CheckAchievement(int buttonID)
    {
        // Real text is shown when the achievement is not hidden, or is hidden but unlocked.
        // Language is used directly as the array index, so it must be a valid index into ach_name
        // and ach_desc.
        if (!dataAchievement.lesAchievements[buttonID].ach_hidden)
        {
            achievementTitle.text = dataAchievement.lesAchievements[buttonID].ach_name[PlayerPrefs.GetInt("Language")];
            achievementDescription.text = dataAchievement.lesAchievements[buttonID].ach_desc[PlayerPrefs.GetInt("Language")];

        } else if (dataAchievement.lesAchievements[buttonID].ach_hidden && dataAchievement.lesAchievements[buttonID].ach_unlocked)
        {
            achievementTitle.text = dataAchievement.lesAchievements[buttonID].ach_name[PlayerPrefs.GetInt("Language")];
            achievementDescription.text = dataAchievement.lesAchievements[buttonID].ach_desc[PlayerPrefs.GetInt("Language")];
        }
        else
        {
            // Hidden and still locked shows placeholder text. A Language other than 0 or 1 leaves
            // the previous text in place.
            if (PlayerPrefs.GetInt("Language") == 0)
            {
                achievementTitle.text = "Achievement hidden";
                achievementDescription.text = "Unlock this achievement to read the description";
            }
            if (PlayerPrefs.GetInt("Language") == 1)
            {
                achievementTitle.text = "Succès caché";
                achievementDescription.text = "Débloquez ce succès pour lire sa description";
            }
        }
    }
}
