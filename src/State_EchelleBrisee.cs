/*
 * A click while the lighthouse ladder flag is unset and nothing is being dragged starts the nope
 * cursor feedback.
 */
using UnityEngine;

public class State_EchelleBrisee : MonoBehaviour
{
    private void OnMouseUpAsButton()
    {
        if(!Dat_Game.EchellePhare && ItemDrag.dragmode == false)
            Camera.main.GetComponent<CursorSystem>().StartNope();
    }
}
