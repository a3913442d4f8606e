using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns the inventory and notebook panels. Open/closed state lives in the static Dat_Game.isOpen
/// and notesOpen, which Start resets on every load.
/// </summary>
public class InventorySystem : MonoBehaviour
{
    public Dat_Prefabs pref;

    public GameObject backInv;
    public GameObject notesPanel;

    public RuntimeAnimatorController TraductionController;

    // Start is called before the first frame update
    public void Start()
    {

        backInv.SetActive(false);
        notesPanel.SetActive(false);
        Dat_Game.isOpen = false;
        Dat_Game.notesOpen = false;


    }

    // Update is called once per frame
    void Update()
    {
        // FERMER LES NOTES SI BESOIN AVEC UN CLIQUE DROIT -----------------------------------------------
        if (Input.GetMouseButtonUp(1) && !Pause.isPaused && !ItemDrag.dragmode && Dat_Game.notesOpen && !CloseCurrentNote())
        {
            // CloseCurrentNote runs first inside the condition. A right click closes one open note
            // if there is one, and only closes the whole notebook when no note was open.
            OpenCloseNotesv2(); // On ferme les notes
        }

        // FERMER LES NOTES AVEC LA TOUCHE CONFIGURÉE EN BOUTON RETOUR---------------------------------------
        else if (Input.GetButtonUp("Cancel") && Dat_Game.notesOpen)
        {
            OpenCloseNotesv2(); // On ferme les notes
        }

        // FERMER L'INVENTAIRE AVEC LA TOUCHE CONFIGURÉE EN BOUTON RETOUR
        else if (Input.GetButtonUp("Cancel") && Dat_Game.isOpen)
        {
            OpenCloseInv(); // On ferme l'inv
        }

    }

    // FONCTION QUI OUVRE ET FERME L'INVENTAIRE
    public void OpenCloseInv()
    {
        // Refused while paused or while an item is held, so callers must end a drag before
        // closing.
        if(!Pause.isPaused && !ItemDrag.dragmode)
        {
            // This only opens when the notes are closed as well; any other state counts as
            // closing.
            if (!Dat_Game.isOpen && !Dat_Game.notesOpen)
            {
                SoundManager.Instance.Play((int)Dat_Sound.sfx.Inventaire_Open, false, null);
                Dat_Game.isOpen = true;
                backInv.SetActive(true);
            }

            else // si on ferme l'inventaire
            {
                SoundManager.Instance.Play((int)Dat_Sound.sfx.Inventaire_Close, false, null);
                Dat_Game.isOpen = false;
                backInv.SetActive(false);
            }
        }
        
    }

    // FONCTION QUI AJOUTE UN ITEM AU TABLEAU (j'opte plus pour un système "alpha-order")
    public void AddItem(Dat_Game.objet item)
    {
        for (int i = 0; i < Dat_Game.objets_iv.Length; i++)
        {
            if (Dat_Game.objets_iv[i] == Dat_Game.objet.None)
            {
                Dat_Game.objets_iv[i] = item;
                break;
            }
        }
    }

    /// <summary>
    /// Removes the first match and shifts the rest left. If the item is missing, only the last slot
    /// is cleared. Example: [A,B,C,D] delete B gives [A,C,D,None].
    /// </summary>
    public void DeleteItem(Dat_Game.objet item)
    {
        bool shift = false;
        // Stops one short of the end so that i + 1 stays in range; the last slot is cleared
        // afterwards.
        for (int i = 0; i < Dat_Game.objets_iv.Length - 1; i++)
        {
            if (Dat_Game.objets_iv[i] == item)
            {
                shift = true;
            }

            // Once shift is set, every later slot copies its neighbour; a second copy of the item
            // is therefore kept.
            if (shift) { Dat_Game.objets_iv[i] = Dat_Game.objets_iv[i + 1]; }
        }
        Dat_Game.objets_iv[Dat_Game.objets_iv.Length - 1] = Dat_Game.objet.None;
    }

    // FONCTION QUI OUVRE ET FERME LES NOTES
    public void OpenCloseNotesv2()
    {
        if(!Pause.isPaused)
        {
            if (!Dat_Game.notesOpen)
            {
                SoundManager.Instance.Play((int)Dat_Sound.sfx.Note, false, null);
                Dat_Game.notesOpen = !Dat_Game.notesOpen;
                notesPanel.SetActive(true);

                // Afficher quelque chose si aucune note n'a pu être lue avant (ou just la créer tout court telle qu' on la lis)
                GameObject myimg = new GameObject("Livre Notes");
                myimg.transform.parent = notesPanel.transform;
                myimg.AddComponent<Image>();
                myimg.AddComponent<Button>();

                // On rend le bouton sans feedback de clic
                ColorBlock colors = new ColorBlock() { colorMultiplier = 1, normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, disabledColor = Color.white };
                myimg.GetComponent<Button>().colors = colors;


                myimg.GetComponent<Button>().interactable = true;
                myimg.GetComponent<Button>().onClick.AddListener(() => CloseCurrentNote()); // Les éléments dessus peuvent pop (sauf les livres, les autres seront dans les bordures)!!!
                myimg.GetComponent<Button>().transition = Selectable.Transition.None;
                myimg.GetComponent<Image>().sprite = pref.livre_sprite;
                myimg.GetComponent<Image>().preserveAspect = true;
                myimg.transform.localPosition = Vector3.zero;
                myimg.transform.localScale = new Vector3(5, 5, 1);



                // Starts at 1, so index 0 of notes_iv is never shown; only 12 positions exist, and
                // any later index stays at the origin.
                for (int k = 1; k < Dat_Game.notes_iv.Length; k++)
                {
                    if (Dat_Game.notes_iv[k] == true)
                    {
                        // OpenNotev2(string) parses this exact "Note N" format.
                        string notename = "Note " + k.ToString();
                        GameObject mynote = new GameObject(notename);
                        mynote.transform.parent = notesPanel.transform;
                        mynote.tag = "ClickableUI";

                        mynote.AddComponent<Image>();
                        mynote.AddComponent<Button>();
                        mynote.AddComponent<BoxCollider2D>();
                        mynote.GetComponent<BoxCollider2D>().size = new Vector2(80, 70);

                        // Selon quelles notes sont newly added
                        if (k == Dat_Game.lastNoteTook)
                        {
                            mynote.GetComponent<Image>().sprite = pref.note_thumb[1];
                        }

                        else
                        {
                            mynote.GetComponent<Image>().sprite = pref.note_thumb[0];
                        }
                        mynote.GetComponent<Button>().transition = Selectable.Transition.SpriteSwap;
                        mynote.GetComponent<Button>().onClick.AddListener(() => OpenNotev2(notename));
                        SpriteState spritestate = new SpriteState() { highlightedSprite = pref.note_thumb[1] };
                        mynote.GetComponent<Button>().spriteState = spritestate;



                        switch (k)
                        {
                            case 1:
                                mynote.transform.localPosition = new Vector3(-177, 100, 0);
                                break;

                            case 2:
                                mynote.transform.localPosition = new Vector3(-89, 103, 0);
                                break;

                            case 3:
                                mynote.transform.localPosition = new Vector3(-161, -5, 0);
                                break;

                            case 4:
                                mynote.transform.localPosition = new Vector3(-77, -5, 0);
                                break;

                            case 5:
                                mynote.transform.localPosition = new Vector3(-159, -106, 0);
                                break;

                            case 6:
                                mynote.transform.localPosition = new Vector3(-77, -106, 0);
                                break;

                            case 7:
                                mynote.transform.localPosition = new Vector3(74, 109, 0);
                                break;

                            case 8:
                                mynote.transform.localPosition = new Vector3(163, 109, 0);
                                break;

                            case 9:
                                mynote.transform.localPosition = new Vector3(87, 6, 0);
                                break;

                            case 10:
                                mynote.transform.localPosition = new Vector3(174, 6, 0);
                                break;

                            case 11:
                                mynote.transform.localPosition = new Vector3(87, -97, 0);
                                break;

                            case 12:
                                mynote.transform.localPosition = new Vector3(174, -100, 0);
                                break;


                            default:
                                break;
                        }
                        mynote.transform.localScale = Vector3.one;


                    }
                }
            }

            else
            {
                Dat_Game.notesOpen = !Dat_Game.notesOpen;
                notesPanel.SetActive(false);

                // Détruit toutes les notes ouvertes
                foreach (Transform child in notesPanel.transform)
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }

    // FONCTION QUI RECOIS UN NOM EN PARAM POUR OUVRIR LA BONNE NOTE
    public void OpenNotev2(string name)
    {
        if(!Pause.isPaused)
        {
            int noteNumber = 0;
            if(name.Length > 6)
            {
                // Convertit les deux chiffres du nom en un int pour le count
                noteNumber = (name[5] - '0') * 10 + (name[6] - '0');
            }

            else
            {
                noteNumber = name[5] - '0';
            }

            foreach (Transform child in notesPanel.transform)
            {
                // Clicking the note that is already open does nothing, so duplicates are never
                // created.
                if (child.gameObject.name == "NoteUI " + noteNumber.ToString()) // Si la note est déjà ouverte, on fait rien
                {
                    return; 
                }

                // On détruit toutes les autres notes ouvertes
                for (int k = 1; k < Dat_Game.notes_iv.Length; k++)
                {
                    if (child.gameObject.name == "NoteUI " + k.ToString())
                    {
                        Destroy(child.gameObject);
                    }
                }
            }

            // Si note closed, on l'ouvre une fois après la destruction des notes
            if (!Dat_Game.notesOpen)
            {
                Dat_Game.notesOpen = !Dat_Game.notesOpen;
                notesPanel.SetActive(true);
            }

            // notes_iv must be longer than noteNumber, or the index throws.
            if (Dat_Game.notes_iv[noteNumber])
            {
                string str = "NoteUI " + noteNumber.ToString();
                GameObject entirenote = new GameObject(str);
                entirenote.tag = "ClickableUI";
                entirenote.transform.parent = notesPanel.transform;

                entirenote.AddComponent<Image>();
                entirenote.AddComponent<NoteDrag>();
                entirenote.AddComponent<BoxCollider2D>();
                entirenote.AddComponent<Animator>();
                entirenote.AddComponent<Button>();

                ColorBlock colors = new ColorBlock() { colorMultiplier = 1, normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, disabledColor = Color.white };
                entirenote.GetComponent<Button>().colors = colors;

                entirenote.GetComponent<Button>().interactable = false;
                entirenote.GetComponent<Button>().transition = Selectable.Transition.None;

                // Principalement pour le peut de chance possible que deux notes apparaissent trop proches et semblent se faire concurrence sur quoi drag
                entirenote.GetComponent<NoteDrag>().SetOnTop();

                entirenote.GetComponent<Animator>().runtimeAnimatorController = TraductionController;
                // Animator parameters must be named "Language" and "Note"; together they pick the
                // clip for that language and that note.
                entirenote.GetComponent<Animator>().SetFloat("Language", PlayerPrefs.GetInt("Language"));
                entirenote.GetComponent<Animator>().SetFloat("Note", noteNumber);

                entirenote.transform.localPosition = new Vector3(Random.Range(-20, 20), Random.Range(-20, 20), 0);
                entirenote.transform.localScale = new Vector3(3, 3, 1);
            }

        }
    }

    /// <summary>
    /// Opens a note by index without closing the others and with a wider random offset; opening it
    /// twice creates two copies.
    /// </summary>
    public void OpenNotev2(int note)
    {
        if(!Pause.isPaused)
        {
            if (!Dat_Game.notesOpen)
            {
                Dat_Game.notesOpen = !Dat_Game.notesOpen;
                notesPanel.SetActive(true);
            }

            if (Dat_Game.notes_iv[note])
            {
                string str = "NoteUI " + note.ToString();
                GameObject entirenote = new GameObject(str);
                entirenote.tag = "ClickableUI";

                entirenote.transform.parent = notesPanel.transform;
                entirenote.AddComponent<Image>();
                entirenote.AddComponent<NoteDrag>();
                entirenote.AddComponent<BoxCollider2D>();
                entirenote.AddComponent<Animator>();
                entirenote.AddComponent<Button>();

                ColorBlock colors = new ColorBlock() { colorMultiplier = 1, normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, disabledColor = Color.white };
                entirenote.GetComponent<Button>().colors = colors;

                entirenote.GetComponent<Button>().interactable = false;
                entirenote.GetComponent<Button>().transition = Selectable.Transition.None;

                // Principalement pour le peut de chance possible que deux notes apparaissent trop proches et semblent se faire concurrence sur quoi drag
                entirenote.GetComponent<NoteDrag>().SetOnTop();

                entirenote.GetComponent<Animator>().runtimeAnimatorController = TraductionController;
                entirenote.GetComponent<Animator>().SetFloat("Language", PlayerPrefs.GetInt("Language"));
                entirenote.GetComponent<Animator>().SetFloat("Note", note);

                entirenote.transform.localPosition = new Vector3(Random.Range(-100, 100), Random.Range(-50, 50), 0);
                entirenote.transform.localScale = new Vector3(3, 3, 1);
            }

        }
    }

    // Fonction pour la fermeture des notes au niveau du panel uniquement
    public bool CloseCurrentNote()
    {
        if (Dat_Game.notesOpen)
        {
            // Détruit la note ouverte
            foreach (Transform child in notesPanel.transform)
            {
                for (int k = 1; k < Dat_Game.notes_iv.Length; k++)
                {
                    if (child.gameObject.name == "NoteUI " + k.ToString())
                    {
                        Destroy(child.gameObject);

                        // Find still sees children whose Destroy is pending, so this depends on
                        // the book existing, not on the note count.
                        if(!notesPanel.transform.Find("Livre Notes"))
                        {
                            OpenCloseNotesv2(); // On efface les notes si y'a plus de notes et livre ouverts
                        }

                        return true;
                    }
                }
            }

        }
        return false; // Dans le cas ou la note n'existe pas
    }

}
