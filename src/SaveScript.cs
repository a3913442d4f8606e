/*
 * Copies the game's static progress fields (reached through using static Dat_Game) into a
 * serializable Save snapshot. It writes the snapshot as JSON to one file under the persistent data
 * path and reads it back field by field. Achievement unlock flags travel as a bool array indexed
 * like dat_achievements.lesAchievements. SaveDataOnDestroy saves whenever its object is destroyed
 * or the application quits. ResetValues clears the statics in memory and touches neither the file
 * nor the achievements.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using static Dat_Game;

/// <summary>
/// Plain data copy of the saved statics. A field added to Dat_Game reaches the file only if it is
/// added here and in both SaveData and LoadData.
/// </summary>
[System.Serializable]
public class Save
{
    /// <summary>
    /// Inventory slots are stored as ints: each objet is cast on save and cast back on load. The
    /// default sizes are replaced by whatever array lengths a loaded save held.
    /// </summary>
    public int[] objets_iv = new int[6];
    public bool[] notes_iv = new bool[13];

    public bool Intro;
    public bool isOpen;
    public bool notesOpen;
    public bool DoorPlageOpened;
    public bool DoorRockOpened;
    public bool cascadeAssechee;
    public bool lianesCascade;
    public bool RamesBateau;
    public bool EchellePhare;
    public bool ampoulePhare;
    public bool craneRockInt;
    public bool CoffreGrotte;
    public bool DoorBatimentAOpened;
    public bool DoorBatimentBOpened;
    public bool CoffreBatimentA;
    public bool TrouPlageCreuse;
    public bool pontonLeave;
    public bool TrappeABatimentA;
    public bool TrappeBBatimentA;
    public bool CadreChambre;
    public int nbAxeUsed = 0;

    //Variables Achievements
    public bool wentIntoPlageB;
    public bool wentIntoCabanePlage;
    public bool wentIntoChambre;
    public bool wentIntoBatBExt;
    public bool wentIntoCascade;
    public bool wentIntoRocherInt;
    public bool pileDansPosteRadio;
    public bool antenneDansPosteRadio;
    public bool DoorChambreOpened;
    public bool soucheOpened;
    public bool secretMorseCodeFound;
    public bool clickedOnRedWords;
    public int resetTime;
    public bool secretHackerCode;
    public int nopeCounter;
    public int clickCounter;
    public bool lostPaulette;
    public bool hasMadeSmoothie;
    public int missDishesCounter;
    public bool coconutMagicDebug;
    public bool noixCocoCassee;

    /// <summary>
    /// Indexed by item or note number. Other scripts read entries such as noteTook[8], noteTook[10]
    /// and itemTook[(int)objet.Pile], so these arrays need enough slots to cover those indices.
    /// </summary>
    public bool[] itemTook = new bool[13];
    public bool[] noteTook = new bool[13];
    public int lastNoteTook;
    public int[] Code = new int[6];

    /// <summary>
    /// Fifteen entries, matching the fixed loop in LoadData that copies exactly 15 flags back.
    /// </summary>
    public bool[] ach_unlocked = new bool[15];
}

/// <summary>
/// Unity calls OnApplicationQuit before OnDestroy, so quitting usually writes the file twice. Each
/// write rebuilds the snapshot from the state at that moment.
/// </summary>
[RequireComponent(typeof(SaveScript))]
public class SaveDataOnDestroy : MonoBehaviour
{
    void OnDestroy()
    {
        GetComponent<SaveScript>().SaveData();
    }

    void OnApplicationQuit()
    {
        GetComponent<SaveScript>().SaveData();
    }
}

public class SaveScript : MonoBehaviour
{
    /// <summary>
    /// Set only in Start, so SaveData or LoadData called before this object's Start runs has no
    /// path to use.
    /// </summary>
    string savePath;
    public Dat_Achievements dat_achievements;

    /// <summary>
    /// Scratch buffer reused across saves and emptied at the start of each SaveData.
    /// </summary>
    List<bool> temp_ach_unlocked = new List<bool>();

    void Start()
    {
        savePath = Application.persistentDataPath + "/gamesave.cbsave";
    }

    public void SaveData()
    {
        temp_ach_unlocked.Clear();
        // Order matters: flag i in the file belongs to lesAchievements[i], and LoadData restores
        // them by the same index.
        foreach (Achievement i in dat_achievements.lesAchievements)
        {
            temp_ach_unlocked.Add(i.ach_unlocked);
        }

        // The names on the right-hand side resolve to Dat_Game statics. The bool arrays are placed
        // by reference, and the snapshot is serialized straight away.
        Save save = new Save()
        {
            Intro = Intro,

            objets_iv = System.Array.ConvertAll(objets_iv,
              new System.Converter<objet, int>(delegate (objet p)
              {
                  // Each slot becomes its enum's underlying integer, so renumbering objet would
                  // change what old saves load as.
                  return((int)p);
              })),

            notes_iv = notes_iv,
            isOpen = isOpen,
            notesOpen = notesOpen,
            DoorPlageOpened = DoorPlageOpened,
            DoorRockOpened = DoorRockOpened,
            cascadeAssechee = cascadeAssechee,
            lianesCascade = lianesCascade,
            RamesBateau = RamesBateau,
            EchellePhare = EchellePhare,
            ampoulePhare = ampoulePhare,
            craneRockInt = craneRockInt,
            CoffreGrotte = CoffreGrotte,
            DoorBatimentAOpened = DoorBatimentAOpened,
            DoorBatimentBOpened = DoorBatimentBOpened,
            CoffreBatimentA = CoffreBatimentA,
            TrouPlageCreuse = TrouPlageCreuse,
            pontonLeave = pontonLeave,
            TrappeABatimentA = TrappeABatimentA,
            TrappeBBatimentA = TrappeBBatimentA,
            CadreChambre = CadreChambre,
            nbAxeUsed = nbAxeUsed,

            wentIntoPlageB = wentIntoPlageB,
            wentIntoCabanePlage = wentIntoCabanePlage,
            wentIntoChambre = wentIntoChambre,
            wentIntoBatBExt = wentIntoBatBExt,
            wentIntoCascade = wentIntoCascade,
            wentIntoRocherInt = wentIntoRocherInt,
            pileDansPosteRadio = pileDansPosteRadio,
            antenneDansPosteRadio = antenneDansPosteRadio,
            DoorChambreOpened = DoorChambreOpened,
            soucheOpened = soucheOpened,
            secretMorseCodeFound = secretMorseCodeFound,
            clickedOnRedWords = clickedOnRedWords,
            resetTime = resetTime,
            secretHackerCode = secretHackerCode,
            nopeCounter = nopeCounter,
            clickCounter = clickCounter,
            lostPaulette = lostPaulette,
            hasMadeSmoothie = hasMadeSmoothie,
            missDishesCounter = missDishesCounter,
            noixCocoCassee = noixCocoCassee,
            coconutMagicDebug = coconutMagicDebug,

            itemTook = itemTook,
            noteTook = noteTook,
            lastNoteTook = lastNoteTook,
            Code = Code,
            ach_unlocked = temp_ach_unlocked.ToArray()
        };
        // Overwrites the whole file each time, so there is a single save slot.
        File.WriteAllText(savePath, JsonUtility.ToJson(save));
        Debug.Log("Data Saved");
    }

    public void LoadData()
    {
        // With no file, the statics stay as they are and only a warning is logged.
        if (File.Exists(savePath))
        {
            Save save;
            try
            {
                // Malformed JSON makes JsonUtility throw ArgumentException. Catching it ends the
                // load before any static is changed, so a bad file never leaves a half-loaded
                // state.
                save = JsonUtility.FromJson<Save>(File.ReadAllText(savePath));
            }
            catch (System.ArgumentException)
            {
                Debug.LogWarning("Save file is unreadable.");
                return;
            }
            // A null result is handled the same way.
            if (save == null)
            {
                Debug.LogWarning("Save file is unreadable.");
                return;
            }
            Intro = save.Intro;
            // The reverse of the cast in SaveData. An integer that matches no objet member still
            // casts without error and gives an unnamed enum value.
            objets_iv = System.Array.ConvertAll(save.objets_iv,
              new System.Converter<int, objet>(delegate (int p)
              {
                  return ((objet)p);
              }));

            // The loaded arrays are adopted by reference, so the statics take the saved lengths
            // rather than the defaults.
            notes_iv = save.notes_iv;
            isOpen = save.isOpen;
            notesOpen = save.notesOpen;
            DoorPlageOpened = save.DoorPlageOpened;
            DoorRockOpened = save.DoorRockOpened;
            cascadeAssechee = save.cascadeAssechee;
            lianesCascade = save.lianesCascade;
            RamesBateau = save.RamesBateau;
            EchellePhare = save.EchellePhare;
            ampoulePhare = save.ampoulePhare;
            craneRockInt = save.craneRockInt;
            CoffreGrotte = save.CoffreGrotte;
            DoorBatimentAOpened = save.DoorBatimentAOpened;
            DoorBatimentBOpened = save.DoorBatimentBOpened;
            CoffreBatimentA = save.CoffreBatimentA;
            TrouPlageCreuse = save.TrouPlageCreuse;
            pontonLeave = save.pontonLeave;
            TrappeABatimentA = save.TrappeABatimentA;
            TrappeBBatimentA = save.TrappeBBatimentA;
            CadreChambre = save.CadreChambre;
            nbAxeUsed = save.nbAxeUsed;

            wentIntoPlageB = save.wentIntoPlageB;
            wentIntoCabanePlage = save.wentIntoCabanePlage;
            wentIntoChambre = save.wentIntoChambre;
            wentIntoBatBExt = save.wentIntoBatBExt;
            wentIntoCascade = save.wentIntoCascade;
            wentIntoRocherInt = save.wentIntoRocherInt;
            pileDansPosteRadio = save.pileDansPosteRadio;
            antenneDansPosteRadio = save.antenneDansPosteRadio;
            DoorChambreOpened = save.DoorChambreOpened;
            soucheOpened = save.soucheOpened;
            secretMorseCodeFound = save.secretMorseCodeFound;
            clickedOnRedWords = save.clickedOnRedWords;
            resetTime = save.resetTime;
            secretHackerCode = save.secretHackerCode;
            nopeCounter = save.nopeCounter;
            clickCounter = save.clickCounter;
            lostPaulette = save.lostPaulette;
            hasMadeSmoothie = save.hasMadeSmoothie;
            missDishesCounter = save.missDishesCounter;
            coconutMagicDebug = save.coconutMagicDebug;
            noixCocoCassee = save.noixCocoCassee;

            itemTook = save.itemTook;
            noteTook = save.noteTook;
            lastNoteTook = save.lastNoteTook;
            Code = save.Code;

            // Copies a fixed 15 flags, so save.ach_unlocked and lesAchievements must each hold at
            // least 15 entries. Otherwise this throws partway through, after all the statics above
            // have already been replaced.
            for (int i = 0; i < 15; i++)
            {
                dat_achievements.lesAchievements[i].ach_unlocked = save.ach_unlocked[i];
            }

            Debug.Log("Data Loaded!");
        }
        else
        {
            Debug.LogWarning("Save file doesn't exist.");
        }
    }

    /// <summary>
    /// Clears progress in memory only. The save file and the achievement flags are left untouched
    /// until the next SaveData writes the cleared values.
    /// </summary>
    public static void ResetValues()
    {
        // The arrays are cleared in place rather than reallocated, so any reference to them held
        // elsewhere also sees the reset.
        for (int i = 0; i < objets_iv.Length; i++)
        {
            objets_iv[i] = Dat_Game.objet.None;
        }

        for (int i = 0; i < notes_iv.Length; i++)
        {
            notes_iv[i] = false;
        }

        isOpen = false;
        notesOpen = false;
        Intro = false;
        DoorPlageOpened = false;
        DoorRockOpened = false;
        cascadeAssechee = false;
        lianesCascade = false;
        RamesBateau = false;
        EchellePhare = false;
        ampoulePhare = false;
        craneRockInt = false;
        CoffreGrotte = false;
        DoorBatimentAOpened = false;
        DoorBatimentBOpened = false;
        CoffreBatimentA = false;
        TrouPlageCreuse = false;
        pontonLeave = false;
        TrappeABatimentA = false;
        TrappeBBatimentA = false;
        CadreChambre = false;
        nbAxeUsed = 0;

        wentIntoChambre = false;
        wentIntoBatBExt = false;
        wentIntoPlageB = false;
        wentIntoCabanePlage = false;
        wentIntoCascade = false;
        wentIntoRocherInt = false;
        pileDansPosteRadio = false;
        antenneDansPosteRadio = false;
        DoorChambreOpened = false;
        soucheOpened = false;
        secretMorseCodeFound = false;
        clickedOnRedWords = false;
        resetTime = 0;
        secretHackerCode = false;
        nopeCounter = 0;
        clickCounter = 0;
        lostPaulette = false;
        hasMadeSmoothie = false;
        missDishesCounter = 0;
        coconutMagicDebug = false;
        noixCocoCassee = false;

        for (int i = 0; i < itemTook.Length; i++)
        {
            itemTook[i] = false;
        }

        for (int i = 0; i < noteTook.Length; i++)
        {
            noteTook[i] = false;
        }
        lastNoteTook = 0;
        for (int i = 0; i < Code.Length; i++)
        {
            Code[i] = 0;
        }

        Debug.Log("Data Erased");
    }
}
