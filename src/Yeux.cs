using UnityEngine;

public class Yeux : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        foreach (Transform item in transform)
        {
            // Random speeds put the child animations out of step.
            item.gameObject.GetComponent<Animator>().speed = Random.Range(0.35f, 1.3f);
        }
    }
}
