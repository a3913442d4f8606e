/*
 * Makes a scene object a one-time pickup for an inventory item. Each frame, PrendreItem checks for
 * a held left click on the object. On the first such click it plays the item's sounds, adds
 * objToGive through the InventorySystem, sets Dat_Game.itemTook and raises the inventory icon's
 * "Added" bool. TestItem then reads the same flag to hide the object or play its "Take" animation.
 * Initialisation fills the references that PrendreItem uses, so it must run first.
 */
using UnityEngine;

/*****************************************************
*                                                    *
*   Class : ItemTake                              ---*
*                                                    *
*****************************************************/

public class ItemTake : MonoBehaviour
{
    /// <summary>
    /// Its integer value indexes Dat_Game.itemTook, so that array must cover every enum value used
    /// here.
    /// </summary>
    public Dat_Game.objet objToGive;
    /// <summary>
    /// Chooses how a taken item leaves: true plays the "Take" animation and needs an Animator,
    /// while false hides the SpriteRenderer.
    /// </summary>
    public bool animated;
    private InventorySystem inv_sys;
    private Animator IconInvAnim;

    void Start()
    {
        Initialisation();
    }
    // Update is called once per frame
    void Update()
    {
        // Pickup runs before the check, so an item taken this frame is hidden or animated in the
        // same frame.
        PrendreItem();
        TestItem();
    }
    /// <summary>
    /// In both taken branches the collider is turned off, which also keeps PrendreItem's raycast
    /// from hitting this object again.
    /// </summary>
    public virtual void TestItem()
    {
        if (Dat_Game.itemTook[(int)objToGive] && animated)
        {
            GetComponent<Animator>().SetBool("Take", true);
            GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (Dat_Game.itemTook[(int)objToGive] && !animated)
        {
            GetComponent<SpriteRenderer>().enabled = false;
            GetComponent<BoxCollider2D>().enabled = false;
        }

        // The sprite is shown again too, so an item whose flag is cleared can be seen and taken.
        if (!Dat_Game.itemTook[(int)objToGive])
        {
            GetComponent<SpriteRenderer>().enabled = true;
            GetComponent<BoxCollider2D>().enabled = true;
        }
    }
    /// <summary>
    /// Looks up objects named "Inventaire" and "IconInv"; both must exist in the scene, or the
    /// GetComponent calls fail.
    /// </summary>
    public void Initialisation()
    {
        inv_sys = GameObject.Find("Inventaire").GetComponent<InventorySystem>();
        IconInvAnim = GameObject.Find("IconInv").GetComponent<Animator>();

        // Hides an item that was already taken at once, before the first Update.
        if (Dat_Game.itemTook[(int)objToGive])
        {
            GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    public void PrendreItem()
    {
        // GetMouseButton is true on every frame the button is held, so this test repeats; only the
        // itemTook check below keeps the item from being added twice. Clicks are ignored while
        // dragging, while notes are open and while paused.
        if (Input.GetMouseButton(0) && !ItemDrag.dragmode && !Dat_Game.notesOpen && !Pause.isPaused)
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null && hit.collider.transform == transform)
            {
                if (!Dat_Game.itemTook[(int)objToGive])
                {
                    // The listed items play three sounds each; None, NoixCoco and unlisted values
                    // play none, yet they still reach the inventory add below.
                    switch (objToGive)
                    {
                        case Dat_Game.objet.None:
                            break;

                        case Dat_Game.objet.Rames:
                            SoundManager.Instance.Play(92, false, null);
                            SoundManager.Instance.Play(17, false, null);
                            SoundManager.Instance.Play(74, false, null);
                            break;

                        case Dat_Game.objet.Echelle:
                            SoundManager.Instance.Play(92, false, null);
                            SoundManager.Instance.Play(33, false, null);
                            SoundManager.Instance.Play(69, false, null);
                            break;

                        case Dat_Game.objet.Barre:
                            SoundManager.Instance.Play(92, false, null);
                            SoundManager.Instance.Play(2, false, null);
                            SoundManager.Instance.Play(76, false, null);
                            break;

                        case Dat_Game.objet.Hache:
                            SoundManager.Instance.Play(92, false, null);
                            SoundManager.Instance.Play(10, false, null);
                            SoundManager.Instance.Play(73, false, null);
                            break;

                        case Dat_Game.objet.ClefA:
                            SoundManager.Instance.Play(92, false, null);
                            SoundManager.Instance.Play(6, false, null);
                            SoundManager.Instance.Play(80, false, null);
                            break;

                        case Dat_Game.objet.ClefB:
                            SoundManager.Instance.Play(92, false, null);
                            SoundManager.Instance.Play(6, false, null);
                            SoundManager.Instance.Play(79, false, null);
                            break;

                        case Dat_Game.objet.Ampoule:
                            SoundManager.Instance.Play(92, false, null);
                            SoundManager.Instance.Play(21, false, null);
                            SoundManager.Instance.Play(77, false, null);
                            break;

                        case Dat_Game.objet.Pelle:
                            SoundManager.Instance.Play(92, false, null);
                            SoundManager.Instance.Play(32, false, null);
                            SoundManager.Instance.Play(75, false, null);
                            break;

                        case Dat_Game.objet.Pile:
                            SoundManager.Instance.Play(92, false, null);
                            SoundManager.Instance.Play(37, false, null);
                            SoundManager.Instance.Play(80, false, null);
                            break;

                        case Dat_Game.objet.Antenne:
                            SoundManager.Instance.Play(92, false, null);
                            SoundManager.Instance.Play(36, false, null);
                            SoundManager.Instance.Play(84, false, null);
                            break;

                        case Dat_Game.objet.ClefC:
                            SoundManager.Instance.Play(92, false, null);
                            SoundManager.Instance.Play(6, false, null);
                            SoundManager.Instance.Play(78, false, null);
                            break;

                        case Dat_Game.objet.NoixCoco:
                            break;

                        default:
                            break;
                    }

                    inv_sys.AddItem(objToGive);
                    // Set right after the add, so the next frame of a held click finds the flag
                    // and adds nothing.
                    Dat_Game.itemTook[(int)objToGive] = true;
                    IconInvAnim.SetBool("Added", true);
                }
            }
        }
    }
}
