/*
 * Global game progress held in static fields, so the values last for the app session and are
 * shared across scenes without any asset instance. Door, item and event flags are set elsewhere
 * and read by scripts such as AchievementsManager, RedWords and Introduction.
 */
using UnityEngine;

public class Dat_Game : ScriptableObject
{
    #region variables doors

    public static bool isOpen;
    public static bool notesOpen;
    public static bool DoorPlageOpened;
    public static bool DoorRockOpened;
    public static bool cascadeAssechee;
    public static bool lianesCascade;
    public static bool RamesBateau;
    public static bool EchellePhare;
    public static bool ampoulePhare;
    public static bool craneRockInt;
    public static bool CoffreGrotte;
    public static bool DoorBatimentAOpened;
    public static bool DoorBatimentBOpened;
    public static bool CoffreBatimentA;
    public static bool TrouPlageCreuse;
    public static bool pontonLeave;
    public static bool TrappeABatimentA;
    public static bool TrappeBBatimentA;
    public static bool CadreChambre;
    public static int nbAxeUsed;
    public static bool wentIntoPlageB;
    public static bool wentIntoCabanePlage;
    public static bool wentIntoChambre;
    public static bool wentIntoBatBExt;
    public static bool wentIntoCascade;
    public static bool wentIntoRocherInt;
    public static bool pileDansPosteRadio;
    public static bool antenneDansPosteRadio;
    public static bool DoorChambreOpened;
    public static bool soucheOpened;
    public static bool secretMorseCodeFound;

    public static bool clickedOnRedWords;
    /// <summary>
    /// Counters like resetTime, nopeCounter, clickCounter and missDishesCounter unlock achievements
    /// in AchievementsManager at 8, 50, 300 and 8 respectively.
    /// </summary>
    public static int resetTime = 0;
    public static bool secretHackerCode;
    public static int nopeCounter;
    public static int clickCounter;
    public static bool lostPaulette;
    public static bool hasMadeSmoothie;
    public static int missDishesCounter;
    public static bool coconutMagicDebug;
    public static bool noixCocoCassee;

    #endregion

    #region items and objects
    /// <summary>
    /// Set true when an Introduction object is destroyed. After that, any Introduction object
    /// destroys itself at Start.
    /// </summary>
    public static bool Intro = false;

    /// <summary>
    /// None is the first value, so a new inventory array starts with every slot empty.
    /// </summary>
    public enum objet { None, Rames, Echelle, Barre, Hache, ClefA, ClefB, Ampoule, Pelle, Pile, Antenne, ClefC, NoixCoco };
    public static objet[] objets_iv = new objet[6];

    /// <summary>
    /// One flag per note, 13 in all. AchievementsManager reads these flags for two achievements.
    /// </summary>
    public static bool[] notes_iv = new bool[13];

    public static bool[] itemTook = new bool[13];
    public static bool[] noteTook = new bool[13];

    public static int lastNoteTook = 0;

    public static int[] Code = new int[6];
    #endregion
}
