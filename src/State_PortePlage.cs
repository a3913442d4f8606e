/*
 * Plays the SMASH animation and disables the collider once the beach door is open. Nothing here
 * resets them, so the change is one-way.
 */
using UnityEngine;
using static Dat_Game;

public class State_PortePlage : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if(Dat_Game.DoorPlageOpened)
        {
            GetComponent<Animator>().SetBool("SMASH", true);
            GetComponent<BoxCollider2D>().enabled = false;
        }

    }

    private void OnMouseUpAsButton()
    {
        if (!Dat_Game.DoorPlageOpened && ItemDrag.dragmode == false)
            Camera.main.GetComponent<CursorSystem>().StartNope();
    }
}
