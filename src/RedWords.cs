/*
 * Each frame shows the word group for the Language preference (0 or 1). While notes aren't open,
 * it raycasts at the cursor on a left-button release. Hitting a collider whose parent is the
 * active group sets clickedOnRedWords, which AchievementsManager turns into an achievement.
 */
using UnityEngine;

public class RedWords : MonoBehaviour
{
    public GameObject[] words;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        switch (PlayerPrefs.GetInt("Language"))
        {
            case 0:
                words[0].SetActive(true);
                words[1].SetActive(false);
                break;
            case 1:
                words[0].SetActive(false);
                words[1].SetActive(true);
                break;
            default:
                break;
        }


        if (!Dat_Game.notesOpen)
        {
            if (Input.GetMouseButtonUp(0))
            {
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // A zero-direction ray finds the 2D collider under the point. Only direct children
                // of the word group count as a hit.
                RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero);

                if (hit.collider != null && hit.collider.transform.parent == words[PlayerPrefs.GetInt("Language")].transform && !Dat_Game.clickedOnRedWords)
                {
                    Dat_Game.clickedOnRedWords = true;
                }
            }
        }
    }
}
