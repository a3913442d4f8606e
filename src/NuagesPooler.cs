/*
 * Creates poolSize inactive copies of a prefab under this object. On a repeating timer, it
 * activates the first inactive copy at a random height above this object's position. Copies return
 * to the pool only when something else deactivates them. When every copy is active, a tick does
 * nothing.
 */
using UnityEngine;

public class NuagesPooler : MonoBehaviour
{
    private GameObject[] objects;

    public GameObject objectToInstantiate;

    public int poolSize;

    public float minTimeToWait;
    public float maxTimeToWait;

    public float minHeightToInstantiate;
    public float maxHeightToInstantiate;



    // Start is called before the first frame update
    void Start()
    {
        // on crée $poolSize objets et on la rend inactive.
        objects = new GameObject[poolSize];

        for (int i = 0; i < poolSize; i++)
        {
            objects[i] = Object.Instantiate(objectToInstantiate, transform.localPosition, transform.localRotation);
            objects[i].transform.parent = transform;
            objects[i].SetActive(false);
        }

        // The random interval is picked once, so every tick uses the same delay. The first
        // activation happens immediately.
        InvokeRepeating("ActivateObject", 0, Random.Range(minTimeToWait, maxTimeToWait));
    }

    public void ActivateObject()
    {
        for (int i = 0; i < poolSize; i++)
        {
            
            // The first inactive slot is used, and the break limits each tick to one activation.
            if (!objects[i].activeInHierarchy)
            {
                objects[i].SetActive(true);
                objects[i].transform.position = new Vector3(transform.position.x, transform.position.y + Random.Range(minHeightToInstantiate, maxHeightToInstantiate), transform.position.z);
                objects[i].transform.rotation = transform.rotation;
                break;
            }
        }
    }
}
