/*
 * Handles notes and the Souche code lock. NoteDrag follows the mouse while a note is dragged and
 * raises it above its siblings. NotesTake is a pickup for one numbered note: a click plays its
 * sounds, records it in Dat_Game and opens it through the InventorySystem. After that the pickup
 * animates away or is destroyed. Souche has eight slots filled by two buttons and cleared by a
 * third; one pattern opens coffreAnim and shows the note and ClefA objects, and another sets a
 * secret flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/*****************************************************
*                                                    *
*   Class : NoteDrag                              ---*
*                                                    *
*****************************************************/

public class NoteDrag : MonoBehaviour, IDragHandler
{
    //Drag de note dans la fenetre
    public void OnDrag(PointerEventData eventData)
    {
        // With the mouse position's z of 0, ScreenToWorldPoint returns a point at the camera's
        // depth, so the next line resets z to 0 to keep the note in the plane.
        transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        SetOnTop();
    }
    public void SetOnTop()
    {
        // An index equal to childCount is past the last child, so Unity places the transform last,
        // which UI draws over its siblings.
        transform.SetSiblingIndex(transform.parent.childCount);
    }
}

/*****************************************************
*                                                    *
*   Class : NotesTake                             ---*
*                                                    *
*****************************************************/

public class NotesTake : MonoBehaviour
{
    private InventorySystem inv_sys;
    /// <summary>
    /// Indexes Dat_Game.noteTook and Dat_Game.notes_iv, so it must be a valid index for both
    /// arrays.
    /// </summary>
    public int noteToGive;

    private void Start()
    {
        // A note whose noteTook flag is already set is removed before its first Update.
        if (Dat_Game.noteTook[noteToGive])
        {
            Destroy(gameObject);
        }
    }
    private void Update()
    {
        // Looked up on the first Update, and again whenever the reference is null.
        if (inv_sys == null)
        {
            inv_sys = GameObject.Find("Inventaire").GetComponent<InventorySystem>();
        }


        // As in ItemTake, the held-button test is true every frame, so the noteTook check stops
        // repeated pickups; unlike ItemTake, it does not check Dat_Game.notesOpen.
        if (Input.GetMouseButton(0) && !ItemDrag.dragmode && !Pause.isPaused)
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null && hit.collider.transform == transform)
            {
                if (!Dat_Game.noteTook[noteToGive])
                {
                    // Note 1 plays its own pair of sounds. Notes 2 to 11 share their first sound
                    // and differ in the second, and any other number, 0 and 12 included, plays
                    // only that shared sound.
                    if (noteToGive == 1)
                    {
                        SoundManager.Instance.Play(5, false, null);
                        SoundManager.Instance.Play(85, false, null);
                    }
                    else if (noteToGive == 2)
                    {
                        SoundManager.Instance.Play(13, false, null);
                        SoundManager.Instance.Play(86, false, null);
                    }
                    else if (noteToGive == 3)
                    {
                        SoundManager.Instance.Play(13, false, null);
                        SoundManager.Instance.Play(85, false, null);
                    }
                    else if(noteToGive == 4)
                    {
                        SoundManager.Instance.Play(13, false, null);
                        SoundManager.Instance.Play(88, false, null);
                    }
                    else if (noteToGive == 5)
                    {
                        SoundManager.Instance.Play(13, false, null);
                        SoundManager.Instance.Play(86, false, null);
                    }
                    else if(noteToGive == 6)
                    {
                        SoundManager.Instance.Play(13, false, null);
                        SoundManager.Instance.Play(91, false, null);
                    }
                    else if (noteToGive == 7)
                    {
                        SoundManager.Instance.Play(13, false, null);
                        SoundManager.Instance.Play(89, false, null);
                    }
                    else if (noteToGive == 8)
                    {
                        SoundManager.Instance.Play(13, false, null);
                        SoundManager.Instance.Play(88, false, null);
                    }
                    else if (noteToGive == 9)
                    {
                        SoundManager.Instance.Play(13, false, null);
                        SoundManager.Instance.Play(87, false, null);
                    }
                    else if (noteToGive == 10)
                    {
                        SoundManager.Instance.Play(13, false, null);
                        SoundManager.Instance.Play(89, false, null);
                    }
                    else if(noteToGive == 11)
                    {
                        SoundManager.Instance.Play(13, false, null);
                        SoundManager.Instance.Play(90, false, null);
                    }
                    else
                    {
                        SoundManager.Instance.Play(13, false, null);
                    }

                    // notes_iv and noteTook are both set for this note, and lastNoteTook keeps its
                    // number before OpenNotev2 opens it.
                    Dat_Game.notes_iv[noteToGive] = true;
                    Dat_Game.noteTook[noteToGive] = true;
                    Dat_Game.lastNoteTook = noteToGive;
                    inv_sys.OpenNotev2(noteToGive);
                }
            }
        }

        // After pickup, a note with an Animator plays "Take" and stays, while one without an
        // Animator is destroyed at once. Note 12 skips the animation and is destroyed even if it
        // has an Animator.
        if (Dat_Game.noteTook[noteToGive])
        {
            if (GetComponent<Animator>() != null && noteToGive != 12)
            {
                GetComponent<Animator>().SetBool("Take", true);
            }
        }

        if(Dat_Game.noteTook[noteToGive] && GetComponent<Animator>() == null)
        {
            Destroy(gameObject);
        }

        if (Dat_Game.noteTook[12] && noteToGive == 12)
        {
            Destroy(gameObject);
        }
    }
}

/*****************************************************
*                                                    *
*   Class : Souche                                ---*
*                                                    *
*****************************************************/

public class Souche : MonoBehaviour
{
    public GameObject boutonPoint;
    public GameObject boutonTrait;
    public GameObject boutonSuppr;

    /// <summary>
    /// The pattern checks in Update read indexes 0 to 7 directly, so all eight entries must be set.
    /// </summary>
    public GameObject[] traits = new GameObject[8];
    /// <summary>
    /// Index 0 marks an empty slot, index 1 is what boutonPoint writes and index 2 is what
    /// boutonTrait writes; slots are compared by sprite reference.
    /// </summary>
    public Sprite[] t_sprites = new Sprite[3];

    public GameObject ClefA;
    public GameObject note;
    public Animator coffreAnim;
    // Use this for initialization
    void Start ()
    {
        // Every slot starts empty, so a partial entry never survives a restart.
        foreach(GameObject t in traits)
        {
            t.GetComponent<SpriteRenderer>().sprite = t_sprites[0];
        }

        // An opened lock stays open: the animator is set open and all three buttons are hidden.
        if(Dat_Game.soucheOpened)
        {
            coffreAnim.SetBool("Open", true);
            boutonPoint.SetActive(false);
            boutonSuppr.SetActive(false);
            boutonTrait.SetActive(false);
        }
        else
        {
            coffreAnim.SetBool("Open", false);
            boutonPoint.SetActive(true);
            boutonSuppr.SetActive(true);
            boutonTrait.SetActive(true);
        }
    }
	
	void Update ()
    {
        if(!Dat_Game.notesOpen)
        {
            // Acts when the left button is released, and is ignored while notes are open.
            if (Input.GetMouseButtonUp(0))
            {
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit.collider != null)
                {
                    if (hit.collider.transform == boutonPoint.transform)
                    {
                        SoundManager.Instance.Play(43, false, null);
                        // Fills the first empty slot. With all eight filled, a press only plays
                        // the sound. Example: boutonPoint then boutonTrait on empty slots gives
                        // indexes 1, 2, 0, 0, 0, 0, 0, 0.
                        foreach (GameObject t in traits)
                        {
                            if (t.GetComponent<SpriteRenderer>().sprite == t_sprites[0])
                            {
                                t.GetComponent<SpriteRenderer>().sprite = t_sprites[1];
                                break;
                            }
                        }
                    }
                    if (hit.collider.transform == boutonTrait.transform)
                    {
                        SoundManager.Instance.Play(42, false, null);
                        foreach (GameObject t in traits)
                        {
                            if (t.GetComponent<SpriteRenderer>().sprite == t_sprites[0])
                            {
                                t.GetComponent<SpriteRenderer>().sprite = t_sprites[2];
                                break;
                            }
                        }
                    }
                    // Clears all eight slots; this is the only way to correct an entry.
                    if (hit.collider.transform == boutonSuppr.transform)
                    {
                        SoundManager.Instance.Play(12, false, null);
                        foreach (GameObject t in traits)
                        {
                            t.GetComponent<SpriteRenderer>().sprite = t_sprites[0];
                        }
                    }
                }
            }
        }

        // Checked every frame, even while notes are open. The opening pattern in sprite indexes is
        // 2, 1, 1, 1, 1, 1, 2, 1, and soucheOpened stops a second opening.
        if (traits[0].GetComponent<SpriteRenderer>().sprite == t_sprites[2] &&
            traits[1].GetComponent<SpriteRenderer>().sprite == t_sprites[1] &&
            traits[2].GetComponent<SpriteRenderer>().sprite == t_sprites[1] &&
            traits[3].GetComponent<SpriteRenderer>().sprite == t_sprites[1] &&
            traits[4].GetComponent<SpriteRenderer>().sprite == t_sprites[1] &&
            traits[5].GetComponent<SpriteRenderer>().sprite == t_sprites[1] &&
            traits[6].GetComponent<SpriteRenderer>().sprite == t_sprites[2] &&
            traits[7].GetComponent<SpriteRenderer>().sprite == t_sprites[1] &&
            !Dat_Game.soucheOpened)
        {
            OuvrirCoffre();
        }
        // A second full pattern, 1, 2, 1, 1, 1, 2, 2, 1, plays a sound and sets
        // secretMorseCodeFound once; it does not clear the slots.
        if (
                traits[0].GetComponent<SpriteRenderer>().sprite == t_sprites[1] &&
                traits[1].GetComponent<SpriteRenderer>().sprite == t_sprites[2] &&
                traits[2].GetComponent<SpriteRenderer>().sprite == t_sprites[1] &&
                traits[3].GetComponent<SpriteRenderer>().sprite == t_sprites[1] &&
                traits[4].GetComponent<SpriteRenderer>().sprite == t_sprites[1] &&
                traits[5].GetComponent<SpriteRenderer>().sprite == t_sprites[2] &&
                traits[6].GetComponent<SpriteRenderer>().sprite == t_sprites[2] &&
                traits[7].GetComponent<SpriteRenderer>().sprite == t_sprites[1] &&
                !Dat_Game.secretMorseCodeFound
            )
        {
            SoundManager.Instance.Play(88, false, null);
            Dat_Game.secretMorseCodeFound = true;
        }
    }
    /// <summary>
    /// Stops the current music, plays two sounds and starts new music, then hides the buttons so
    /// the lock takes no more input.
    /// </summary>
    void OuvrirCoffre()
    {
        SoundManager.Instance.StopMusic();
        SoundManager.Instance.Play(45, false, null);
        SoundManager.Instance.Play(67, false, null);
        SoundManager.Instance.PlayMusic(17, false, null, 3.5f);
        //Désactiver les boutons
        boutonPoint.SetActive(false);
        boutonSuppr.SetActive(false);
        boutonTrait.SetActive(false);
        //Effacer VRAIMENT les traits pour que lers autres coups de souche ne le déclenche pas

        foreach (GameObject t in traits)
        {
            t.GetComponent<SpriteRenderer>().sprite = t_sprites[0];
        }

        //Animator Ouvrir
        coffreAnim.SetBool("Open", true);
        //Activer les items.
        note.SetActive(true);
        ClefA.SetActive(true);
        // Start reads this flag to restore the open state the next time the lock starts.
        Dat_Game.soucheOpened = true;
    }
}
