/*
 * Each frame, mirrors craneRockInt into the Animator's Open flag and into the optional noixcolli
 * collider. Each click plays sound 19 and flips the flag, so the skull toggles open and shut.
 */
using UnityEngine;

public class State_CraneRock : MonoBehaviour
{
    public BoxCollider2D noixcolli;

    private void Update()
    {
        if(Dat_Game.craneRockInt)
        {
            GetComponent<Animator>().SetBool("Open", true);
            // The null check lets this component run without a collider assigned.
            if(noixcolli != null)
            {
                noixcolli.enabled = true;
            }
        }
        else
        {
            GetComponent<Animator>().SetBool("Open", false);
            if (noixcolli != null)
            {
                noixcolli.enabled = false;
            }
        }
    }

    private void OnMouseUpAsButton()
    {
        SoundManager.Instance.Play(19, false);
        Dat_Game.craneRockInt = !Dat_Game.craneRockInt;
    }
}
