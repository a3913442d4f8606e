using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Click-to-pick, click-to-drop dragging for inventory slots, and for scene objects when
/// ObjectInBackground is set.
/// </summary>
public class ItemDrag : MonoBehaviour, IPointerClickHandler
{

    // Static plutôt que variable d'instance pour n'avoir qu'un seul élément par script (évite l'attachement des autres objets sur le premier trouvé) cf: https://answers.unity.com/questions/882016/why-onpointerenterexit-doesnt-work-properly.html
    public static bool dragmode;

    public bool dragging;
    public bool ObjectInBackground;
    private Vector2 previousPos;
    private Image iconInvray;

    void OnEnable()
    {

        // The home position is captured on each enable; EndDrag returns the item here.
        previousPos = transform.localPosition;
        iconInvray = GameObject.Find("IconInv").GetComponent<Image>(); // Modifi que de l'ui (si aucun alloc on est safe car ya qu'une fois où il est actif)
    }

    // Update is called once per frame
    void Update()
    {

        // Fonction pour enlever l'objet accroché au curseur (ne fait que le raycast, le drop s'effectue juste après)
        if (Input.GetMouseButton(1) && dragmode && dragging && !Pause.isPaused)
        {
            EndDrag(true);
        }

    }

    public void StartDrag()
    {
        if (!ObjectInBackground) // Si Item inv, on le passe premier plan et on garde le raycast désactivé
        {
            dragmode = true;

            if (!dragging)
            {
                dragging = true;
            }

            /*
             * SetSiblingIndex set l'index dans la hierarchy d'Unity, le dernier affiché étant le plus haut
             * Si c'est les objets d'inventaire, on les passe en premier plan quand tenus en main
             */

            // On le met au premier plan en l'enfonçant dans la hierarchy
            transform.SetSiblingIndex(transform.parent.childCount);

            // Turns off the inventory icon so that the drop raycast reaches the scene below;
            // EndDrag turns it back on.
            iconInvray.raycastTarget = false; 
        }

        else // Si ObjectInBackground, on ouvre l'interaction sur objet
        {
            dragmode = true;

            if (!dragging)
            {
                dragging = true;
            }

        }
    }

    // EndDrag Prend un paramètre sfx si on veut jouer les sfx ou non (reset etc...)
    public void EndDrag(bool sfx)
    {
        if (!ObjectInBackground) // Comportement normal for Item d'inventaire
        {
            dragmode = false;
            dragging = false;

            // On go au départ
            transform.localPosition = previousPos;

            iconInvray.raycastTarget = true;
        }

        else // si ObjectInBackground -> Prefab, on endDrag PAS son raycast et laisse la gameObj UI à sa place
        {
            dragmode = false;
            dragging = false;

            // On reset la position d'origine au cas ou si on annule un drop
            transform.localPosition = previousPos;
        }

        if (sfx)
        {
            SoundManager.Instance.Play((int)Dat_Sound.sfx.Inventaire_Close, false, null);
        }

    }

    // l'endroit ou l'on assigne la position en temps réel de l'objet pdt le drag
    void FixedUpdate()
    {
        // Follows the cursor at physics rate; z is forced to 0 so the item stays in the 2D plane.
        if (dragmode && dragging)
        {
            transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        }
    }

    public void OnPointerClick(PointerEventData eventData) // Modulaire si on veut l'appliquer à la note, ou aux items (objets in bg)
    {

        // Dragstart ET FIN DE DRAG
        if (!ObjectInBackground) // Si en premier plan (hiérarchie) (objet d'inventaire)
        {
            // Si on clique, hors dragMode et drag, que l'item n'es pas vide, et que l'inv est ouvert + not in pause-o y = DragStart
            if (!dragmode && !dragging && Dat_Game.objets_iv[GetComponent<GUI_Items>().itemNumber] != Dat_Game.objet.None && !Pause.isPaused && Dat_Game.isOpen) // Si on l'attrape
            {
                StartDrag();
            }

            else if (eventData.button == PointerEventData.InputButton.Right && dragmode && dragging && !Pause.isPaused) // Fin de drag avec Clic droit sans drop en Raycast
            {
                EndDrag(true);
            }

            else if (eventData.button == PointerEventData.InputButton.Left && dragmode && dragging && !Dat_Game.notesOpen && !Pause.isPaused)
            {
                // On gère tout ce qui est le drop de l'objet dans la fonction du GUIitem appropriée
                GetComponent<GUI_Items>().Drop();
            }

        }

        else // Si Item dans le monde BACKGROUND (yellow moon words) || Droper depuis background control l'interaction avec l'objet
        {
            if(eventData.button == PointerEventData.InputButton.Left && !dragmode && !dragging && !Pause.isPaused)
            {

                StartDrag(); // Drag On
            }

            else if(eventData.button == PointerEventData.InputButton.Left && dragmode && dragging && !Dat_Game.notesOpen && !Pause.isPaused) // Gère les sfx et ref à l'inv quand :
            {
                // C'est la cuisine (cooking), dépend de l'item en main en fonction du funcall anychiantesque
                if (GetComponent<Cuisine_Aliment>() != null)
                {
                    GetComponent<Cuisine_Aliment>().Drop();
                }

                // For scene objects, only a Cuisine_Aliment takes the drop, and the drag keeps
                // running until it ends elsewhere.
                return;
            }

        }
    }

}
