/*
 * Each instance shows one inventory slot and handles dropping the item that slot holds. Every
 * frame the slot reads its entry in the shared Dat_Game.objets_iv array and sets its Image sprite,
 * or hides the image when the slot is empty. When ItemDrag gets a left click during a drag, it
 * calls Drop. Drop raycasts under the mouse and matches the held object against a named scene
 * object. A match plays sounds, sets a Dat_Game progress flag, ends the drag, closes the inventory
 * through InventorySystem and removes the item. Any other target triggers CursorSystem.StartNope
 * instead.
 */
using UnityEngine.Audio;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The GameObject needs an Image and an ItemDrag component, because every method here fetches them
/// with GetComponent and does not check for null.
/// </summary>
public class GUI_Items : MonoBehaviour
{
    /// <summary>
    /// objets_sprites is indexed by the enum value cast to int, so its order must follow the
    /// Dat_Game.objet declaration.
    /// </summary>
    public Dat_Prefabs pref;
    /// <summary>
    /// Passed to most SoundManager.Play calls below, while a few calls pass null instead.
    /// </summary>
    public AudioMixerGroup mixer;

    /// <summary>
    /// Looked up in Start, so Drop needs Start to have run first.
    /// </summary>
    InventorySystem inv_sys;

    /// <summary>
    /// Index of this slot in Dat_Game.objets_iv, which must be less than that array's length.
    /// ItemDrag reads it too, to refuse a drag from an empty slot.
    /// </summary>
    public int itemNumber;

    void Start()
    {
        // If no active object is named "Inventaire", Find returns null and the GetComponent call
        // throws.
        inv_sys = GameObject.Find("Inventaire").GetComponent<InventorySystem>(); // évite la désynchro de raycast entre bouton et le bord de l'objet pour drop
        // Clears the static ItemDrag.dragmode, which every item shares, and puts this slot back at
        // the position ItemDrag saved in OnEnable. Passing false keeps the close sound from
        // playing at startup.
        GetComponent<ItemDrag>().EndDrag(false);
    }

    void Update()
    {
        // Redrawing every frame keeps the slot correct after InventorySystem.DeleteItem shifts
        // later items one slot to the left.
        GUIUpdate();
    }

    public void GUIUpdate()
    {
        // An empty slot only gets alpha 0, so its old sprite stays assigned but cannot be seen.
        if (Dat_Game.objets_iv[itemNumber] == Dat_Game.objet.None)
        {
            GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        }

        else
        {
            GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            // For example, if objets_iv[itemNumber] is Rames, the sprite shown is
            // objets_sprites[(int)Dat_Game.objet.Rames].
            GetComponent<Image>().sprite = pref.objets_sprites[(int)Dat_Game.objets_iv[itemNumber]];
        }
    }

    /// <summary>
    /// Called from ItemDrag.OnPointerClick on a left click while this item is held and the notes
    /// are closed.
    /// </summary>
    public void Drop()
    {
        // 1 << 8 is 256, and its complement keeps every layer except layer 8, so colliders on
        // layer 8 never catch the drop.
        int layermaskPixel = ~(1 << 8); 

        // DROP IN SCENE : N'interagir que avec les CASES du DECOR + BOUTON BACK OBJECT (CONDITION BACKOBJ VRAI + TAG/NON TAG? )
        RaycastHit2D hitDrop = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, Mathf.Infinity, layermaskPixel);

        // The ray has a zero direction, so it only tests colliders that overlap the world point
        // under the cursor.
        if (hitDrop.collider == null) // Si le Ray cast ne tape rien, alors, on Drop pas
        {
            Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(this.transform); // appel de StartNope pour éviter l'effet de pop lors du drop d'un objet non valide
        }

        else
        {
            // DROP INVENTAIRE ET FERMER INTERACTIONS UI --------------------------------------------------------------
            if (hitDrop.collider.transform.tag == "Prefab_Inventaire"  && GetComponent<ItemDrag>().ObjectInBackground == false)
            {
                // The item goes back to its slot with the close sound, and the inventory stays
                // open.
                GetComponent<ItemDrag>().EndDrag(true);
            }

            // Presque inutile mais bon ca marche --------------------------------------------------------------
            else if (hitDrop.collider.name == "IconInv" && GetComponent<ItemDrag>().ObjectInBackground == false)
            {
                // The drag ends before the button is clicked, because InventorySystem.OpenCloseInv
                // does nothing while ItemDrag.dragmode is true.
                GetComponent<ItemDrag>().EndDrag(true);
                hitDrop.collider.gameObject.GetComponent<Button>().onClick.Invoke(); // On emule un clic du bouton pour fermer l'inv
                // Raycasts are turned back on for the collider object that was hit. EndDrag only
                // resets the Image that ItemDrag found by name in OnEnable.
                hitDrop.collider.gameObject.GetComponent<Image>().raycastTarget = true;
            }

            else
            {
                // DROP DANS LA PORTION DE MONDE -------------------------------------------------------------------------------
                switch (Dat_Game.objets_iv[itemNumber])
                {
                    // Every item case below follows the same order. It checks the target name,
                    // plays sounds, sets the flag, then calls EndDrag, then OpenCloseInv, then
                    // DeleteItem.
                    case Dat_Game.objet.Rames:

                        // Drop is only reached for items with ObjectInBackground false, so on this
                        // path only the name decides the match.
                        if (hitDrop.collider.transform.name == "BarquePonton" && GetComponent<ItemDrag>().ObjectInBackground == false)
                        {
                            SoundManager.Instance.Play((int)Dat_Sound.sfx.Rames, false, mixer);
                            Dat_Game.RamesBateau = true;
                            GetComponent<ItemDrag>().EndDrag(true);
                            // A drag can only start while Dat_Game.isOpen is true, so this toggle
                            // closes the inventory. It must come after EndDrag, because the toggle
                            // ignores calls made during a drag.
                            inv_sys.OpenCloseInv();
                            // DeleteItem shifts later entries left from the first match, and the
                            // last slot becomes None. For example, [Rames, Pelle, None] becomes
                            // [Pelle, None, None].
                            inv_sys.DeleteItem(Dat_Game.objet.Rames);
                        }

                        else
                        {
                            Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(this.transform); // appel de StartNope pour éviter l'effet de pop lors du drop d'un objet non valide
                        }

                        break;

                    case Dat_Game.objet.Echelle:

                        if (hitDrop.collider.transform.name == "EchelleBrisee" && GetComponent<ItemDrag>().ObjectInBackground == false)
                        {
                            SoundManager.Instance.Play((int)Dat_Sound.sfx.Echelle, false, mixer);
                            // Background music starts only if none is playing already, so a track
                            // that is running is not replaced.
                            if (!SoundManager.Instance.isMusicPlaying())
                            {
                                SoundManager.Instance.PlayMusic((int)Dat_Sound.music.BatimentB, false, null, 3.0f);
                            }

                            // The flag is stored in the static Dat_Game, so it lasts after this
                            // object is gone.
                            Dat_Game.EchellePhare = true;
                            GetComponent<ItemDrag>().EndDrag(true);
                            inv_sys.OpenCloseInv();
                            inv_sys.DeleteItem(Dat_Game.objet.Echelle);
                        }

                        else
                        {
                            Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(this.transform); // appel de StartNope pour éviter l'effet de pop lors du drop d'un objet non valide
                        }

                        break;

                    case Dat_Game.objet.Barre:
                        if (hitDrop.collider.transform.name == "PorteRocher" && GetComponent<ItemDrag>().ObjectInBackground == false)
                        {
                            SoundManager.Instance.Play((int)Dat_Sound.sfx.Barre, false, mixer);
                            SoundManager.Instance.Play((int)Dat_Sound.sfx.PorteBarre, false, null);
                            // The hit object must have an Animator, or this line throws before the
                            // flag is set and before the drag ends.
                            hitDrop.collider.gameObject.GetComponent<Animator>().SetTrigger("Opening");
                            Dat_Game.DoorRockOpened = true;
                            GetComponent<ItemDrag>().EndDrag(true);
                            inv_sys.OpenCloseInv();
                            inv_sys.DeleteItem(Dat_Game.objet.Barre);
                        }
                       
                        else
                        {
                            Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(this.transform); // appel de StartNope pour éviter l'effet de pop lors du drop d'un objet non valide
                        } 
                        break;

                    // The axe has two targets, and their branches share one usage counter.
                    case Dat_Game.objet.Hache:
                        // Porte plage
                        if (hitDrop.collider.transform.name == "PortePlage" && GetComponent<ItemDrag>().ObjectInBackground == false)
                        {
                            SoundManager.Instance.Play((int)Dat_Sound.sfx.Hache2, false, mixer);
                            hitDrop.collider.gameObject.GetComponent<Animator>().SetTrigger("SMASH");
                            Dat_Game.DoorPlageOpened = true;
                            GetComponent<ItemDrag>().EndDrag(true);
                            inv_sys.OpenCloseInv();
                            // The counter lets the axe be used twice. The first use raises
                            // nbAxeUsed from 0 to 1 and keeps the axe. The second use sees 1 and
                            // deletes it. The order of the two targets does not matter.
                            if (Dat_Game.nbAxeUsed >= 1)
                            {
                                inv_sys.DeleteItem(Dat_Game.objet.Hache);
                            }
                            else
                            {
                                Dat_Game.nbAxeUsed++;
                            }
                        }
                        // Lianes cascade
                        else if (hitDrop.collider.transform.name == "LianesCascade" && GetComponent<ItemDrag>().ObjectInBackground == false)
                        {
                            SoundManager.Instance.Play((int)Dat_Sound.sfx.Hache1, false, mixer);
                            SoundManager.Instance.Play((int)Dat_Sound.sfx.LianesHache, false, mixer);
                            // A bool is used here rather than a trigger, so the Animator stays in
                            // the cut state for as long as the parameter stays true.
                            hitDrop.collider.gameObject.GetComponent<Animator>().SetBool("Coupe", true);
                            Dat_Game.lianesCascade = true;
                            GetComponent<ItemDrag>().EndDrag(true);
                            inv_sys.OpenCloseInv();
                            if (Dat_Game.nbAxeUsed >= 1)
                            {
                                inv_sys.DeleteItem(Dat_Game.objet.Hache);
                            }
                            else
                            {
                                Dat_Game.nbAxeUsed++;
                            }
                        }

                        else
                        {
                            Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(this.transform); // appel de StartNope pour éviter l'effet de pop lors du drop d'un objet non valide
                        }

                        break;

                    // Unlike ClefB and ClefC, this key also sets off an opening animation on the
                    // door it hits.
                    case Dat_Game.objet.ClefA:
                        if (hitDrop.collider.transform.name == "PorteBatimentA" && GetComponent<ItemDrag>().ObjectInBackground == false)
                        {
                            SoundManager.Instance.Play((int)Dat_Sound.sfx.Serrure, false, mixer);
                            hitDrop.collider.gameObject.GetComponent<Animator>().SetTrigger("Opening");
                            Dat_Game.DoorBatimentAOpened = true;
                            GetComponent<ItemDrag>().EndDrag(true);
                            inv_sys.OpenCloseInv();
                            inv_sys.DeleteItem(Dat_Game.objet.ClefA);
                        }

                        else
                        {
                            Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(this.transform); // appel de StartNope pour éviter l'effet de pop lors du drop d'un objet non valide
                        }

                        break;

                    // Only the flag and the sound change here. Nothing on the hit object is
                    // animated.
                    case Dat_Game.objet.ClefB:
                        if (hitDrop.collider.transform.name == "PorteBatimentB" && GetComponent<ItemDrag>().ObjectInBackground == false)
                        {
                            SoundManager.Instance.Play((int)Dat_Sound.sfx.Serrure, false, mixer);
                            Dat_Game.DoorBatimentBOpened = true;
                            GetComponent<ItemDrag>().EndDrag(true);
                            inv_sys.OpenCloseInv();
                            inv_sys.DeleteItem(Dat_Game.objet.ClefB);
                        }

                        else
                        {
                            Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(this.transform); // appel de StartNope pour éviter l'effet de pop lors du drop d'un objet non valide
                        }

                        break;

                    // Pelle also passes null rather than the mixer to SoundManager.Play.
                    case Dat_Game.objet.Ampoule:
                        if (hitDrop.collider.transform.name == "BocalPhare" && GetComponent<ItemDrag>().ObjectInBackground == false)
                        {
                            SoundManager.Instance.Play((int)Dat_Sound.sfx.Ampoule, false, null);
                            Dat_Game.ampoulePhare = true;
                            GetComponent<ItemDrag>().EndDrag(true);
                            inv_sys.OpenCloseInv();
                            inv_sys.DeleteItem(Dat_Game.objet.Ampoule);
                        }

                        else
                        {
                            Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(this.transform); // appel de StartNope pour éviter l'effet de pop lors du drop d'un objet non valide
                        }

                        break;

                    case Dat_Game.objet.Pelle:
                        if (hitDrop.collider.transform.name == "CroixPlage" && GetComponent<ItemDrag>().ObjectInBackground == false)
                        {
                            SoundManager.Instance.Play((int)Dat_Sound.sfx.Pelle, false, null);
                            Dat_Game.TrouPlageCreuse = true;
                            GetComponent<ItemDrag>().EndDrag(true);
                            inv_sys.OpenCloseInv();
                            inv_sys.DeleteItem(Dat_Game.objet.Pelle);
                        }

                        else
                        {
                            Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(this.transform); // appel de StartNope pour éviter l'effet de pop lors du drop d'un objet non valide
                        }

                        break;

                    case Dat_Game.objet.Pile:
                        if (hitDrop.collider.transform.name == "BoxPile" && GetComponent<ItemDrag>().ObjectInBackground == false)
                        {
                            SoundManager.Instance.Play((int)Dat_Sound.sfx.RadioBattery, false, mixer);
                            Dat_Game.pileDansPosteRadio = true;
                            GetComponent<ItemDrag>().EndDrag(true);
                            inv_sys.OpenCloseInv();
                            inv_sys.DeleteItem(Dat_Game.objet.Pile);
                        }

                        else
                        {
                            Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(this.transform); // appel de StartNope pour éviter l'effet de pop lors du drop d'un objet non valide
                        }

                        break;

                    case Dat_Game.objet.Antenne:
                        if (hitDrop.collider.transform.name == "BoxAntenne" && GetComponent<ItemDrag>().ObjectInBackground == false)
                        {
                            SoundManager.Instance.Play((int)Dat_Sound.sfx.RadioAntenne, false, mixer);
                            Dat_Game.antenneDansPosteRadio = true;
                            GetComponent<ItemDrag>().EndDrag(true);
                            inv_sys.OpenCloseInv();
                            inv_sys.DeleteItem(Dat_Game.objet.Antenne);
                        }

                        else
                        {
                            Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(this.transform); // appel de StartNope pour éviter l'effet de pop lors du drop d'un objet non valide
                        }

                        break;

                    // Uses the Serrure2 sound, while ClefA and ClefB use Serrure.
                    case Dat_Game.objet.ClefC:
                        if (hitDrop.collider.transform.name == "PorteChambre" && GetComponent<ItemDrag>().ObjectInBackground == false)
                        {
                            SoundManager.Instance.Play((int)Dat_Sound.sfx.Serrure2, false, mixer);
                            Dat_Game.DoorChambreOpened = true;
                            GetComponent<ItemDrag>().EndDrag(true);
                            inv_sys.OpenCloseInv();
                            inv_sys.DeleteItem(Dat_Game.objet.ClefC);
                        }

                        else
                        {
                            Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(this.transform); // appel de StartNope pour éviter l'effet de pop lors du drop d'un objet non valide
                        }

                        break;
                    // This case sets no Dat_Game flag and plays no sound. The coconut is passed to
                    // the machine's Cuisine_Machine component.
                    case Dat_Game.objet.NoixCoco:
                        if (hitDrop.collider.transform.name == "Machine")
                        {
                            // A collider named "Machine" is accepted only in the scene "Batiment
                            // B_Int B". In any other scene it gets the nope feedback.
                            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Batiment B_Int B" && GetComponent<ItemDrag>().ObjectInBackground == false)
                            {
                                // The hit object must carry a Cuisine_Machine component, or this
                                // call throws before the item is removed.
                                hitDrop.collider.transform.gameObject.GetComponent<Cuisine_Machine>().AddAlimToTheMachine(Cuisine_Aliment.AlimentsType.NoixCoco);
                                GetComponent<ItemDrag>().EndDrag(true);
                                inv_sys.OpenCloseInv();
                                inv_sys.DeleteItem(Dat_Game.objet.NoixCoco);
                            }                         

                            else
                            {
                                Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(this.transform); // appel de StartNope pour éviter l'effet de pop lors du drop d'un objet non valide
                            }
                        }

                        else
                        {
                            Camera.main.gameObject.GetComponent<CursorSystem>().StartNope(this.transform); // appel de StartNope pour éviter l'effet de pop lors du drop d'un objet non valide
                        }

                        break;
                    // Objects without a case here, including None, only log an error. The drag
                    // state is not changed and no feedback is shown.
                    default:
                        Debug.LogError("Impossible de Dropper l'objet (non reconnu ou vide)");
                        break;
                }
            }

        }
    }

}
