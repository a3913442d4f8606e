/*
 * An ItemTake subclass for the ladder. Each frame it runs the shared pickup logic and then
 * TestItem. The ladder can only be clicked while the waterfall is dried up and the ladder is not
 * yet taken. Once it is taken, the Take animation plays and the collider stays off.
 */
using UnityEngine;

public class State_Echelle : ItemTake
{
    // Start is called before the first frame update
    void Start()
    {
        Initialisation();
    }

    // Update is called once per frame
    void Update()
    {
        PrendreItem();
        TestItem();
    }

    public override void TestItem()
    {
        if (Dat_Game.cascadeAssechee && Dat_Game.itemTook[(int)Dat_Game.objet.Echelle])
        {
            GetComponent<Animator>().SetBool("Take", true);
            GetComponent<BoxCollider2D>().enabled = false;
        }
        else if(Dat_Game.cascadeAssechee && !Dat_Game.itemTook[(int)Dat_Game.objet.Echelle])
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }

        // Checked last, so a waterfall that is not dried up always leaves the collider disabled.
        if (!Dat_Game.cascadeAssechee)
        {
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
