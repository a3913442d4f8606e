/*
 * Once TrouPlageCreuse is set, Update plays the dug animation and, while note 10 is untaken,
 * reveals the hidden children. Clicking before the hole is dug, with no drag in progress, starts
 * the cursor's nope feedback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PlayerLoop;

public class State_CroixPlage : MonoBehaviour
{
    private void Start()
    {
        GetComponent<BoxCollider2D>().enabled = true;
    }

    // Update is called once per frame
    private void Update()
    {
        if (Dat_Game.TrouPlageCreuse)
        {
            GetComponent<Animator>().SetBool("Creuse", true);

            if (!Dat_Game.noteTook[10])
            {
                Apparition();
            }
        }
    }

    public void Apparition()
    {
        StartCoroutine(ApparitionNote());
    }

    public IEnumerator ApparitionNote()
    {
        // The parent collider goes off at once so the dug spot stops taking clicks. The children
        // only appear after the 0.9 second delay, in time with the animation.
        GetComponent<BoxCollider2D>().enabled = false;
        yield return new WaitForSeconds(0.9f);

        // Every child must have both a SpriteRenderer and a BoxCollider2D, or this throws.
        foreach (Transform child in transform)
        {
            child.GetComponent<SpriteRenderer>().enabled = true;
            child.GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    private void OnMouseUpAsButton()
    {
        if (!Dat_Game.TrouPlageCreuse && ItemDrag.dragmode == false)
            Camera.main.GetComponent<CursorSystem>().StartNope();
    }
}
