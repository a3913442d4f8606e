using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Restores the opened drawer at start when note 8 was already taken. Otherwise, a click on the
/// closed drawer runs Opening.
/// </summary>
public class State_TiroirPhare : MonoBehaviour
{
    void Start()
    {
        if(Dat_Game.noteTook[8])
        {
            GetComponent<Animator>().SetBool("Open", true);
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponentInChildren<NotesTake>().enabled = true;
        }
    }

    private void OnMouseUpAsButton()
    {
        // Reads the Animator's own bool instead of a game flag. Outside a scene, the opened state
        // only comes back through noteTook[8].
        if(!GetComponent<Animator>().GetBool("Open"))
        {
            StartCoroutine(Opening());
        }
    }

    IEnumerator Opening()
    {
        SoundManager.Instance.Play(20, false);
        GetComponent<Animator>().SetBool("Open", true);
        // The collider, sorting order and note stay unchanged until the 0.2 second delay has
        // passed.
        yield return new WaitForSeconds(0.2f);
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<SpriteRenderer>().sortingOrder = 3;
        GetComponentInChildren<NotesTake>().enabled = true;
    }
}
