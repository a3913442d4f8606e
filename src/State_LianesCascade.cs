/*
 * The cut state of the vines is read once at start for the animation. After the vines are cut,
 * Update disables this collider and enables the first NotesTake found among the children. Clicking
 * while the vines are uncut, with no drag in progress, starts the nope feedback.
 */
using UnityEngine;

public class State_LianesCascade : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (Dat_Game.lianesCascade)
        {
            GetComponent<Animator>().SetBool("Coupe", true);
        }
        else GetComponent<Animator>().SetBool("Coupe", false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Dat_Game.lianesCascade)
        {
            GetComponent<BoxCollider2D>().enabled = false;

            foreach (Transform child in transform)
            {
                GetComponentInChildren<NotesTake>().enabled = true;
            }
        }
    }

    private void OnMouseUpAsButton()
    {
        // The drag check stops a dropped item from also triggering nope on release.
        if (!Dat_Game.lianesCascade && ItemDrag.dragmode == false)
            Camera.main.GetComponent<CursorSystem>().StartNope();
    }
}
