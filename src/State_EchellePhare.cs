using UnityEngine;
using static Dat_Game;

public class State_EchellePhare : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The Animator parameter is set every frame, so a reset of EchellePhare hides the ladder
        // again without a scene reload.
        if(Dat_Game.EchellePhare) 
        {
            GetComponent<Animator>().SetBool("Echelle", true);
        }
        else GetComponent<Animator>().SetBool("Echelle", false);

    }
}
