using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the cave chest open or closed from Dat_Game.CoffreGrotte, and reveals the item inside once
/// after opening.
/// </summary>
public class State_CoffreGrotte : MonoBehaviour
{
    public GameObject item;

    bool bascule;
    // Start is called before the first frame update
    void Start()
    {
        bascule = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Dat_Game.CoffreGrotte)
        {
            GetComponent<Animator>().SetBool("Open", true);

            // The chest holds the battery; once taken it is never shown again.
            if (!Dat_Game.itemTook[(int)Dat_Game.objet.Pile])
                StartCoroutine(AnimItem());
        }
        else GetComponent<Animator>().SetBool("Open", false);

    }

    /// <summary>
    /// Only the first click opens the chest and plays its sounds; later clicks do nothing.
    /// </summary>
    private void OnMouseUpAsButton()
    {
        if (!Dat_Game.CoffreGrotte)
        {
            SoundManager.Instance.Play(7, false);
            SoundManager.Instance.Play(62, false);
            Dat_Game.CoffreGrotte = true;
        }
    }

    IEnumerator AnimItem()
    {
        // Update starts a coroutine every frame while the chest is open, so this flag keeps the
        // item from being activated more than once.
        if(!bascule)
        {
            yield return new WaitForSeconds(0.8f);
            item.SetActive(true);
            bascule = true;
        }
    }


}
