using UnityEngine;

/// <summary>
/// Each frame, mirrors DoorBatimentBOpened into the Animator's Open flag and turns the collider off
/// while the door is open. Clicking the closed door, when nothing is being dragged, starts the nope
/// feedback.
/// </summary>
public class State_PorteBatimentB : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        if (Dat_Game.DoorBatimentBOpened)
        {
            GetComponent<Animator>().SetBool("Open", true);
            GetComponent<BoxCollider2D>().enabled = false;
        }
        else
        {
            GetComponent<Animator>().SetBool("Open", false);
            GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    private void OnMouseUpAsButton()
    {
        if (!Dat_Game.DoorBatimentBOpened && ItemDrag.dragmode == false)
            Camera.main.GetComponent<CursorSystem>().StartNope();
    }
}
