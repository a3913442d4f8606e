using UnityEngine;

/// <summary>
/// Bedroom door; while it is closed, clicks on it are refused with the nope cursor.
/// </summary>
public class State_Porte_Chambre : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Switches the collider off only at load; opening it during the scene leaves the collider
        // on, and the click handler then does nothing.
        if (Dat_Game.DoorChambreOpened)
            GetComponent<BoxCollider2D>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Dat_Game.DoorChambreOpened)
        {
            GetComponent<Animator>().SetBool("Open", true);
        }
        else GetComponent<Animator>().SetBool("Open", false);
    }

    private void OnMouseUpAsButton()
    {
        if (!Dat_Game.DoorChambreOpened && ItemDrag.dragmode == false)
            Camera.main.GetComponent<CursorSystem>().StartNope();
    }
}
