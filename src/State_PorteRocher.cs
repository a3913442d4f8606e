/*
 * Each frame, keeps the rock door's animation and collider in step with DoorRockOpened. Clicking
 * it while closed, with no drag in progress, starts the nope feedback.
 */
using UnityEngine;

public class State_PorteRocher : MonoBehaviour
{
    void Update()
    {
        if (Dat_Game.DoorRockOpened)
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
        if (!Dat_Game.DoorRockOpened && ItemDrag.dragmode == false)
            Camera.main.GetComponent<CursorSystem>().StartNope();
    }
}
