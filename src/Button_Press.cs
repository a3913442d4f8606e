/*
 * Shows sprites[1] while the mouse is pressed on this object and sprites[0] after release, so
 * sprites needs at least two entries.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(SpriteRenderer))]
public class Button_Press : MonoBehaviour
{
    public Sprite[] sprites;

    private void OnMouseDown()
    {
        GetComponent<SpriteRenderer>().sprite = sprites[1];
    }
    private void OnMouseUpAsButton()
    {
        GetComponent<SpriteRenderer>().sprite = sprites[0];
    }
}
