using UnityEngine;

/// <summary>
/// The coconut can only be taken while the rock skull is open; closing the skull disables it again.
/// </summary>
public class State_NoixCoco : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Dat_Game.craneRockInt)
        {
            GetComponent<ItemTake>().enabled = true;
            GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            GetComponent<ItemTake>().enabled = false;
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
