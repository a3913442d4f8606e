/*
 * Shows a slide-in popup when an achievement's unlocked state changes. Start snapshots each flag.
 * Update compares the snapshot with the live asset and passes the first differing index to
 * AchievementDisplay. AchievementDisplay syncs that entry, fills in the icon and text for the
 * current language, and starts the slide coroutine. When the slide ends,
 * TestAchievementDisplayAgain clears isDisplaying and looks for more differences, so changes that
 * arrive together play one after another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementAnim : MonoBehaviour
{
    public Dat_Achievements dat_achievements;

    /// <summary>
    /// True while a popup is showing or sliding. It stops Update and AchievementDisplay from
    /// starting a second popup over it.
    /// </summary>
    private bool isDisplaying;

    /// <summary>
    /// Last known unlocked state for each achievement, in the same order as lesAchievements. A
    /// value that differs from the asset marks a change not yet shown.
    /// </summary>
    public List<bool> localAch_unlocked = new List<bool>();

    void Start()
    {
        isDisplaying = false;
        
        // The snapshot is taken at Start, so achievements already unlocked by then produce no
        // popup.
        foreach (Achievement item in dat_achievements.lesAchievements)
        {
            localAch_unlocked.Add(item.ach_unlocked);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isDisplaying)
        {
            int a = 0;

            foreach (bool item in localAch_unlocked)
            {
                // Only the first mismatch is shown in each pass. The others wait for a later frame
                // or for TestAchievementDisplayAgain.
                if (item != dat_achievements.lesAchievements[a].ach_unlocked)
                {
                    AchievementDisplay(a);
                    return;
                }
                
                a++;
            }
        }
    }

    public void AchievementDisplay(int currentID)
    {
        if (!isDisplaying)
        {
            isDisplaying = true;

            // This entry is synced first so the same change is not picked up again once
            // isDisplaying clears.
            localAch_unlocked[currentID] = dat_achievements.lesAchievements[currentID].ach_unlocked;
            
            // The popup is reset to x = 150 every time. The coroutine moves it 50 × 6 = 300 units
            // left to x = -150, then back to 150.
            GetComponent<RectTransform>().anchoredPosition = new Vector2(150, 50);
            // The icon follows the current state, so an achievement that has been locked again
            // shows its locked icon.
            if (dat_achievements.lesAchievements[currentID].ach_unlocked)
            {
                
                transform.GetChild(0).GetComponent<Image>().sprite = dat_achievements.lesAchievements[currentID].ach_icon_unlocked;
            }
            else
            {
                transform.GetChild(0).GetComponent<Image>().sprite = dat_achievements.lesAchievements[currentID].ach_icon_locked;
            }
            // Language 0 uses English text and name index 0, and Language 1 uses French and index
            // 1. Any other value leaves the title and name from the previous popup.
            switch (PlayerPrefs.GetInt("Language"))
            {
                case 0:

                    if (dat_achievements.lesAchievements[currentID].ach_unlocked)
                    {
                        transform.GetChild(1).GetComponent<Text>().text = "Achievement Unlocked!";
                    }
                    else
                    {
                        transform.GetChild(1).GetComponent<Text>().text = "Achievement Locked...";
                    }
                    transform.GetChild(2).GetComponent<Text>().text = dat_achievements.lesAchievements[currentID].ach_name[0];
                    break;
                case 1:

                    if (dat_achievements.lesAchievements[currentID].ach_unlocked)
                    {
                        transform.GetChild(1).GetComponent<Text>().text = "Succès Débloqué!";
                    }
                    else
                    {
                        transform.GetChild(1).GetComponent<Text>().text = "Succès Bloqué...";
                    }
                    transform.GetChild(2).GetComponent<Text>().text = dat_achievements.lesAchievements[currentID].ach_name[1];
                    break;
                default:
                    break;
            }

            StartCoroutine(AnimationAchievement());
        }
    }

    IEnumerator AnimationAchievement()
    {
        // Each frame moves the popup 6 units, so the slide depends on frame count rather than
        // elapsed time.
        for (int i = 0; i < 50; i++)
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(GetComponent<RectTransform>().anchoredPosition.x - 6, GetComponent<RectTransform>().anchoredPosition.y);
            yield return new WaitForEndOfFrame();
        }
        // The popup stays in place for 5 seconds before sliding back.
        yield return new WaitForSeconds(5);

        for (int i = 0; i < 50; i++)
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(GetComponent<RectTransform>().anchoredPosition.x + 6, GetComponent<RectTransform>().anchoredPosition.y);
            yield return new WaitForEndOfFrame();
        }

        // Clears the flag and re-checks for changes that arrived during the animation, so several
        // unlocks play in sequence.
        TestAchievementDisplayAgain();


    }
    private void TestAchievementDisplayAgain()
    {
        int a = 0;

        isDisplaying = false;

        foreach (bool item in localAch_unlocked)
        {
            if (item != dat_achievements.lesAchievements[a].ach_unlocked)
            {
                AchievementDisplay(a);
                return;
            }

            a++;
        }
    }
}
