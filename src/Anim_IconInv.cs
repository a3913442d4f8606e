/*
 * Keeps this object's Animator InvOpen bool equal to Dat_Game.isOpen on every frame, and lets an
 * outside caller end the Added state.
 */
using UnityEngine;

public class Anim_IconInv : MonoBehaviour
{
    
    void Start()
    {
        
    }
    void Update()
    {
        if (Dat_Game.isOpen)
        {
            GetComponent<Animator>().SetBool("InvOpen", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("InvOpen", false);
        }
    }

    /// <summary>
    /// Clears Added and fires the Normal trigger, which moves the Animator out of the added state.
    /// </summary>
    public void FinishAdded()
    {
        GetComponent<Animator>().SetBool("Added", false);
        GetComponent<Animator>().SetTrigger("Normal");
    }
}
