/*
 * Persistent singleton that checks the static progress in Dat_Game every frame and unlocks
 * achievements by index. UnlockAchievement sets the flag on the shared achievement asset, which
 * AchievementAnim picks up, and also sets a local guard. The guard stops the unlock and any sound
 * from repeating on later frames. It also counts left-button releases for the click achievement.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AchievementsManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake. Later copies destroy their own GameObject.
    /// </summary>
    public static AchievementsManager _instance;
    public GameObject steamScripts;

    public Dat_Achievements dat_achievements;
    /// <summary>
    /// Guard for each index so every unlock and its sound fire once. It needs at least 15 entries,
    /// for indexes 0 to 14.
    /// </summary>
    public List<bool> achievement_flags = new List<bool>();

    private void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            _instance = this;
        }

        DontDestroyOnLoad(this);
    }

    void Start()
    {

    }

    void Update()
    {
        CheckAchievements();
    }

    void CheckAchievements()
    {
        // Any collected note unlocks achievement 0. The flag check keeps it from unlocking again
        // inside the loop.
        foreach (bool item in Dat_Game.notes_iv)
        {
            if (item && !achievement_flags[0])
            {
                UnlockAchievement(0);
            }
        }

        // The radio achievement counts only while the scene named "Poste Radio" is active, even if
        // both parts are in place.
        if (SceneManager.GetActiveScene().name == "Poste Radio")
        {
            if (Dat_Game.pileDansPosteRadio == true && Dat_Game.antenneDansPosteRadio == true && !achievement_flags[1])
            {
                UnlockAchievement(1);
            }
        }


        if (Dat_Game.cascadeAssechee && !achievement_flags[2])
        {
            UnlockAchievement(2);
        }

        if (Dat_Game.missDishesCounter >= 8 && !achievement_flags[3])
        {
            UnlockAchievement(3);
        }

        if (Dat_Game.hasMadeSmoothie && !achievement_flags[4])
        {
            UnlockAchievement(4);
        }

        if (Dat_Game.secretMorseCodeFound && !achievement_flags[5])
        {
            UnlockAchievement(5);
            SoundManager.Instance.Play(88);
        }

        if (Dat_Game.clickedOnRedWords && !achievement_flags[6])
        {
            UnlockAchievement(6);
            SoundManager.Instance.Play(88);
        }

        if (Dat_Game.resetTime >= 8 && !achievement_flags[7])
        {
            UnlockAchievement(7);
            SoundManager.Instance.Play(88);
        }


        if (Dat_Game.craneRockInt && !achievement_flags[8])
        {
            UnlockAchievement(8);
        }


        if (Dat_Game.secretHackerCode && !achievement_flags[9])
        {
            UnlockAchievement(9);
            SoundManager.Instance.Play(88);
        }

        if (Dat_Game.nopeCounter >= 50 && !achievement_flags[10])
        {
            UnlockAchievement(10);
            SoundManager.Instance.Play(88);
        }

        // Counts one click per left-button release per frame. This feeds the 300-click check
        // below.
        if (Input.GetMouseButtonUp(0))
        {
            Dat_Game.clickCounter++;
        }

        if (Dat_Game.clickCounter >= 300 && !achievement_flags[11])
        {
            UnlockAchievement(11);

            SoundManager.Instance.Play(88);
        }

        if (Dat_Game.ampoulePhare && !achievement_flags[12])
        {
            UnlockAchievement(12);
            SoundManager.Instance.Play(88);

        }

        int nbrNotes = 0;
        foreach (bool item in Dat_Game.notes_iv)
        {
            if (item) nbrNotes++;
        }

        // Needs all notes but one. With 13 slots, 12 collected is enough.
        if (nbrNotes >= (Dat_Game.notes_iv.Length - 1) && !achievement_flags[13])
        {
            UnlockAchievement(13);
        }

        if (Dat_Game.lostPaulette && !achievement_flags[14])
        {
            UnlockAchievement(14);
            SoundManager.Instance.Play(88);
        }
    }

    void UnlockAchievement (int ID)
    {
        dat_achievements.lesAchievements[ID].ach_unlocked = true;
        achievement_flags[ID] = true;
    }
}
