/*
 * Turns two dragged ingredients into a dish. Cuisine_Aliment checks where an ingredient is
 * released. If it lands on the "Cuisine" tagged target while nothing is cooking, it hides itself
 * and passes its type to the Cuisine_Machine found by the name "Machine". The machine fills slot
 * alimA, then slot alimB, and the second fill starts ProcessFood. ProcessFood plays a five-second
 * trap sequence, picks a Cuisine_Plat.PlatType from the pair and empties both slots. The static
 * isProcessing flag is shared by both classes and refuses drops from the second fill until the
 * dish is set; Dat_Game holds the coconut, miss-count and smoothie state that the recipes update.
 */
using System.Collections;
using UnityEngine;


public class Cuisine_Aliment : MonoBehaviour
{
    /// <summary>
    /// None marks an empty machine slot; it is the enum's first member and so the default value,
    /// which means both slots start empty.
    /// </summary>
    public enum AlimentsType { None, Riz, Poisson, Mangue, Banane, Noix, Crabe, NoixCoco}
    public AlimentsType type;

    /// <summary>
    /// The ingredient starts with its image and collider on; Drop turns both off once the
    /// ingredient goes into the machine, so it stays hidden until this runs again.
    /// </summary>
    private void Start()
    {
        GetComponent<UnityEngine.UI.Image>().enabled = true;
        GetComponent<BoxCollider2D>().enabled = true;
    }
    public void Drop()
    {
        // Mask with every layer except layer 8, so colliders on that layer never stop the test.
        int layerMask = ~(1 << 8);
        // A zero direction makes this a point test: it returns a collider under the cursor's world
        // position, or none.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, Mathf.Infinity, layerMask);
        // Releasing over nothing, or over an object with any other tag, both end in the cursor's
        // StartNope on this transform.
        if (hit.collider == null)
        {
            Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(transform);
        }
        else
        {
            if(hit.collider.transform.tag == "Cuisine")
            {
                // EndDrag(false) runs for every drop on the target, even while the machine is
                // busy; in that case the ingredient keeps its image and collider and is not used.
                GetComponent<ItemDrag>().EndDrag(false);
                if (!Cuisine_Machine.isProcessing)
                {
                    // The image and collider are switched off instead of destroying the object;
                    // only the type value goes to the machine.
                    GetComponent<UnityEngine.UI.Image>().enabled = false;
                    GetComponent<BoxCollider2D>().enabled = false;

                    // Example: Poisson dropped on an empty machine fills alimA; a following Riz
                    // fills alimB and starts cooking.
                    GameObject.Find("Machine").GetComponent<Cuisine_Machine>().AddAlimToTheMachine(type);
                }
            }
            else
            {
                Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(transform);
            }
        }
    }
}

/// <summary>
/// The dish on the machine's plate; Cuisine_Machine sets its type from the recipe table.
/// </summary>
public class Cuisine_Plat : MonoBehaviour
{
    /// <summary>
    /// Miss is the result for mixed pairs that have no recipe; ProcessFood also adds one to
    /// Dat_Game.missDishesCounter each time it picks it.
    /// </summary>
    public enum PlatType { PoissonRiz, RizFruits, Risotto, Miss, NoixCocoCassee, PoissonFruits, TerrinePoisson, Smoothie, Cereales }
    public PlatType type;
}

public class Cuisine_Machine : MonoBehaviour
{
    /// <summary>
    /// Trap animator whose "Open" bool ProcessFood raises for the waits and lowers before the dish
    /// is chosen.
    /// </summary>
    public Animator animTrappe;

    /// <summary>
    /// Two slots filled in order, with None meaning empty; both must be set before the recipe
    /// lookup, and ProcessFood resets both to None.
    /// </summary>
    public Cuisine_Aliment.AlimentsType alimA;
    public Cuisine_Aliment.AlimentsType alimB;

    /// <summary>
    /// Receives the chosen PlatType; when the pair has no entry, as with the same ingredient twice,
    /// its previous type is kept.
    /// </summary>
    public Cuisine_Plat lePlat;

    /// <summary>
    /// True if the coconut was already broken when this machine started, or once the jingle has
    /// played, so the jingle plays only on the first break.
    /// </summary>
    public bool noixCocoSFXflag;

    /// <summary>
    /// Static, so its value outlives the machine object; Cuisine_Aliment.Drop reads it to refuse
    /// ingredients while a dish is cooking.
    /// </summary>
    public static bool isProcessing;

    void Start()
    {
        // Reset on start because a static left true by a coroutine that stopped with its destroyed
        // machine would otherwise refuse every later drop.
        isProcessing = false;
        noixCocoSFXflag = Dat_Game.noixCocoCassee;
        // The flag is raised when the coconut goes into alimA, but the break is only recorded once
        // ProcessFood runs. If the machine starts with the flag up and no break recorded, the
        // coconut goes back into the first None slot of Dat_Game.objets_iv. With no free slot
        // nothing is added, and the flag is lowered either way.
        if(Dat_Game.coconutMagicDebug && !Dat_Game.noixCocoCassee)
        {
            for (int i = 0; i < Dat_Game.objets_iv.Length; i++)
            {
                if (Dat_Game.objets_iv[i] == Dat_Game.objet.None)
                {
                    Dat_Game.objets_iv[i] = Dat_Game.objet.NoixCoco;
                    break;
                }
            }
            Dat_Game.coconutMagicDebug = false;
        }
    }
    /// <summary>
    /// Fills alimA if it is empty, else alimB, else logs and drops the type. Each fill raises its
    /// own animator bool and plays the same sound. Only the alimB fill sets isProcessing and starts
    /// ProcessFood, so a single ingredient waits until a second arrives.
    /// </summary>
    public void AddAlimToTheMachine(Cuisine_Aliment.AlimentsType type)
    {
        if (alimA == Cuisine_Aliment.AlimentsType.None)
        {
            alimA = type;
            GetComponent<Animator>().SetBool("MachineH", true);

            if(alimA == Cuisine_Aliment.AlimentsType.NoixCoco)
            {
                Dat_Game.coconutMagicDebug = true;
            }

            SoundManager.Instance.Play(98, false, null);
        }
        else if (alimB == Cuisine_Aliment.AlimentsType.None)
        {
            alimB = type;
            GetComponent<Animator>().SetBool("MachineB", true);

            // Tests alimA, as in the first branch; the type just stored in alimB is not checked
            // here.
            if (alimA == Cuisine_Aliment.AlimentsType.NoixCoco)
            {
                Dat_Game.coconutMagicDebug = true;
            }

            SoundManager.Instance.Play(98, false, null);
            // Set before the coroutine starts, so a drop arriving in the same frame is already
            // refused.
            isProcessing = true;
            StartCoroutine(ProcessFood());
        }
        else
        {
            Debug.Log("Error: Machine Full");
        }
    }
    /// <summary>
    /// Lowers both slot bools raised by AddAlimToTheMachine; ProcessFood does not clear them
    /// itself.
    /// </summary>
    public void AnimReset()
    {
        GetComponent<Animator>().SetBool("MachineH", false);
        GetComponent<Animator>().SetBool("MachineB", false);
    }
    /// <summary>
    /// The order is: record a coconut break, open the trap, wait 2 s, play a sound, wait 3 s, then
    /// close the trap. It then plays the first-break jingle if due, looks up the dish and empties
    /// the slots, so lePlat.type changes only after the full five seconds.
    /// </summary>
    private IEnumerator ProcessFood()
    {
        // Recorded before the waits, so the break stands even if the coroutine is stopped during
        // them.
        if (alimA == Cuisine_Aliment.AlimentsType.NoixCoco || alimB == Cuisine_Aliment.AlimentsType.NoixCoco)
        {
            Dat_Game.noixCocoCassee = true;
        }

        SoundManager.Instance.Play(97, false, null);
        animTrappe.SetBool("Open",true);
        yield return new WaitForSeconds(2.0f);
        SoundManager.Instance.Play(96, false, null);
        yield return new WaitForSeconds(3.0f);
        SoundManager.Instance.Play(97, false, null);
        animTrappe.SetBool("Open", false);

        // Plays only if this machine saw no broken coconut when it started and one is now
        // recorded; the music is stopped first unless the current music ID is 0.
        if(!noixCocoSFXflag && Dat_Game.noixCocoCassee)
        {
            if(SoundManager.Instance.GetCurrentMusicID() != 0)
            {
                SoundManager.Instance.StopMusic();
            }
            SoundManager.Instance.Play(64, false, null);
            noixCocoSFXflag = true;
        }

        // The table is symmetric, so the order of the slots does not change the dish: Riz+Poisson
        // and Poisson+Riz both give PoissonRiz. Mangue with Banane in either order gives Smoothie
        // and sets hasMadeSmoothie, and a coconut in either slot gives NoixCocoCassee. The same
        // ingredient twice only logs an error.
        switch (alimA)
        {
            case Cuisine_Aliment.AlimentsType.None:
                Debug.LogError("ERROR : AlimA == none");
                break;
            case Cuisine_Aliment.AlimentsType.Riz:
                switch (alimB)
                {
                    case Cuisine_Aliment.AlimentsType.None:
                        Debug.LogError("ERROR : Alim B == none");
                        break;
                    case Cuisine_Aliment.AlimentsType.Riz:
                        Debug.LogError("ERROR : 2 fois Riz");
                        break;
                    case Cuisine_Aliment.AlimentsType.Poisson:
                        lePlat.type = Cuisine_Plat.PlatType.PoissonRiz;
                        break;
                    case Cuisine_Aliment.AlimentsType.Mangue:
                        lePlat.type = Cuisine_Plat.PlatType.RizFruits;
                        break;
                    case Cuisine_Aliment.AlimentsType.Banane:
                        lePlat.type = Cuisine_Plat.PlatType.RizFruits;
                        break;
                    case Cuisine_Aliment.AlimentsType.Noix:
                        lePlat.type = Cuisine_Plat.PlatType.Risotto;
                        break;
                    case Cuisine_Aliment.AlimentsType.Crabe:
                        lePlat.type = Cuisine_Plat.PlatType.Miss;
                        Dat_Game.missDishesCounter++;
                        break;
                    case Cuisine_Aliment.AlimentsType.NoixCoco:
                        lePlat.type = Cuisine_Plat.PlatType.NoixCocoCassee;
                        break;
                }
                break;
            case Cuisine_Aliment.AlimentsType.Poisson:
                switch (alimB)
                {
                    case Cuisine_Aliment.AlimentsType.None:
                        Debug.LogError("ERROR : Alim B == none");
                        break;
                    case Cuisine_Aliment.AlimentsType.Riz:
                        lePlat.type = Cuisine_Plat.PlatType.PoissonRiz;
                        break;
                    case Cuisine_Aliment.AlimentsType.Poisson:
                        Debug.LogError("ERROR : 2 fois Poisson");
                        break;
                    case Cuisine_Aliment.AlimentsType.Mangue:
                        lePlat.type = Cuisine_Plat.PlatType.PoissonFruits;
                        break;
                    case Cuisine_Aliment.AlimentsType.Banane:
                        lePlat.type = Cuisine_Plat.PlatType.PoissonFruits;
                        break;
                    case Cuisine_Aliment.AlimentsType.Noix:
                        lePlat.type = Cuisine_Plat.PlatType.Miss;
                        Dat_Game.missDishesCounter++;
                        break;
                    case Cuisine_Aliment.AlimentsType.Crabe:
                        lePlat.type = Cuisine_Plat.PlatType.TerrinePoisson;
                        break;
                    case Cuisine_Aliment.AlimentsType.NoixCoco:
                        lePlat.type = Cuisine_Plat.PlatType.NoixCocoCassee;
                        break;
                }
                break;
            case Cuisine_Aliment.AlimentsType.Mangue:
                switch (alimB)
                {
                    case Cuisine_Aliment.AlimentsType.None:
                        Debug.LogError("ERROR : Alim B == none");
                        break;
                    case Cuisine_Aliment.AlimentsType.Riz:
                        lePlat.type = Cuisine_Plat.PlatType.RizFruits;
                        break;
                    case Cuisine_Aliment.AlimentsType.Poisson:
                        lePlat.type = Cuisine_Plat.PlatType.PoissonFruits;
                        break;
                    case Cuisine_Aliment.AlimentsType.Mangue:
                        Debug.LogError("ERROR : 2 fois Mangue");
                        break;
                    case Cuisine_Aliment.AlimentsType.Banane:
                        lePlat.type = Cuisine_Plat.PlatType.Smoothie;
                        Dat_Game.hasMadeSmoothie = true;
                        break;
                    case Cuisine_Aliment.AlimentsType.Noix:
                        lePlat.type = Cuisine_Plat.PlatType.Miss;
                        Dat_Game.missDishesCounter++;
                        break;
                    case Cuisine_Aliment.AlimentsType.Crabe:
                        lePlat.type = Cuisine_Plat.PlatType.Miss;
                        Dat_Game.missDishesCounter++;
                        break;
                    case Cuisine_Aliment.AlimentsType.NoixCoco:
                        lePlat.type = Cuisine_Plat.PlatType.NoixCocoCassee;
                        break;
                }
                break;
            case Cuisine_Aliment.AlimentsType.Banane:
                switch (alimB)
                {
                    case Cuisine_Aliment.AlimentsType.None:
                        Debug.LogError("ERROR : Alim B == none");
                        break;
                    case Cuisine_Aliment.AlimentsType.Riz:
                        lePlat.type = Cuisine_Plat.PlatType.RizFruits;
                        break;
                    case Cuisine_Aliment.AlimentsType.Poisson:
                        lePlat.type = Cuisine_Plat.PlatType.PoissonFruits;
                        break;
                    case Cuisine_Aliment.AlimentsType.Mangue:
                        lePlat.type = Cuisine_Plat.PlatType.Smoothie;
                        Dat_Game.hasMadeSmoothie = true;
                        break;
                    case Cuisine_Aliment.AlimentsType.Banane:
                        Debug.LogError("ERROR : 2 fois Banane");
                        break;
                    case Cuisine_Aliment.AlimentsType.Noix:
                        lePlat.type = Cuisine_Plat.PlatType.Cereales;
                        break;
                    case Cuisine_Aliment.AlimentsType.Crabe:
                        lePlat.type = Cuisine_Plat.PlatType.Miss;
                        Dat_Game.missDishesCounter++;
                        break;
                    case Cuisine_Aliment.AlimentsType.NoixCoco:
                        lePlat.type = Cuisine_Plat.PlatType.NoixCocoCassee;
                        break;
                }
                break;
            case Cuisine_Aliment.AlimentsType.Noix:
                switch (alimB)
                {
                    case Cuisine_Aliment.AlimentsType.None:
                        Debug.LogError("ERROR : Alim B == none");
                        break;
                    case Cuisine_Aliment.AlimentsType.Riz:
                        lePlat.type = Cuisine_Plat.PlatType.Risotto;
                        break;
                    case Cuisine_Aliment.AlimentsType.Poisson:
                        lePlat.type = Cuisine_Plat.PlatType.Miss;
                        Dat_Game.missDishesCounter++;
                        break;
                    case Cuisine_Aliment.AlimentsType.Mangue:
                        lePlat.type = Cuisine_Plat.PlatType.Miss;
                        Dat_Game.missDishesCounter++;
                        break;
                    case Cuisine_Aliment.AlimentsType.Banane:
                        lePlat.type = Cuisine_Plat.PlatType.Cereales;
                        break;
                    case Cuisine_Aliment.AlimentsType.Noix:
                        Debug.LogError("ERROR : 2 fois Noix");
                        break;
                    case Cuisine_Aliment.AlimentsType.Crabe:
                        lePlat.type = Cuisine_Plat.PlatType.Miss;
                        Dat_Game.missDishesCounter++;
                        break;
                    case Cuisine_Aliment.AlimentsType.NoixCoco:
                        lePlat.type = Cuisine_Plat.PlatType.NoixCocoCassee;
                        break;
                }
                break;
            case Cuisine_Aliment.AlimentsType.Crabe:
                switch (alimB)
                {
                    case Cuisine_Aliment.AlimentsType.None:
                        Debug.LogError("ERROR : Alim B == none");
                        break;
                    case Cuisine_Aliment.AlimentsType.Riz:
                        lePlat.type = Cuisine_Plat.PlatType.Miss;
                        Dat_Game.missDishesCounter++;
                        break;
                    case Cuisine_Aliment.AlimentsType.Poisson:
                        lePlat.type = Cuisine_Plat.PlatType.TerrinePoisson;
                        break;
                    case Cuisine_Aliment.AlimentsType.Mangue:
                        lePlat.type = Cuisine_Plat.PlatType.Miss;
                        Dat_Game.missDishesCounter++;
                        break;
                    case Cuisine_Aliment.AlimentsType.Banane:
                        lePlat.type = Cuisine_Plat.PlatType.Miss;
                        Dat_Game.missDishesCounter++;
                        break;
                    case Cuisine_Aliment.AlimentsType.Noix:
                        lePlat.type = Cuisine_Plat.PlatType.Miss;
                        Dat_Game.missDishesCounter++;
                        break;
                    case Cuisine_Aliment.AlimentsType.Crabe:
                        Debug.LogError("ERROR : 2 fois Crabe");
                        break;
                    case Cuisine_Aliment.AlimentsType.NoixCoco:
                        lePlat.type = Cuisine_Plat.PlatType.NoixCocoCassee;
                        break;
                }
                break;
            // A coconut in alimA gives NoixCocoCassee without looking at alimB, which matches the
            // NoixCoco entry in every other row.
            case Cuisine_Aliment.AlimentsType.NoixCoco:
                lePlat.type = Cuisine_Plat.PlatType.NoixCocoCassee;
                break;
        }

        // The slots are emptied and the lock lifted only here, after the dish is set; from this
        // point a new ingredient can be dropped.
        alimA = Cuisine_Aliment.AlimentsType.None;
        alimB = Cuisine_Aliment.AlimentsType.None;
        isProcessing = false;
    }
}
