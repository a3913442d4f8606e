/*
 * Keeps a short-lived marker at 0.6 right and 0.6 down from the mouse's world point on every
 * frame, and destroys it 0.69 seconds after Start.
 */
using UnityEngine;

public class CursorDestroy : MonoBehaviour
{
    void Start()
    {
        Invoke("Destroy", 0.69f);
    }

    void Destroy()
    {
        Destroy(gameObject);
    }

    void Update()
    {
        transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x+0.6f, Camera.main.ScreenToWorldPoint(Input.mousePosition).y -0.6f, 0);
    }

}
