/*
 * Picks the hardware cursor image on every frame from what is under the mouse, and shows a "nope"
 * marker with a sound when an action is refused. Update raycasts from the mouse's world point with
 * a zero direction, so only a collider that contains that point is hit; then it tests the hit
 * object's tag. The static flags Pause.isPaused, Dat_Game.notesOpen and ItemDrag.dragmode decide
 * which tags may change the cursor. Both StartNope overloads add one to Dat_Game.nopeCounter for
 * each marker they spawn.
 */
using UnityEngine;

public class CursorSystem : MonoBehaviour
{
    /// <summary>
    /// Supplies the cursorNope prefab that both StartNope overloads instantiate.
    /// </summary>
    public Dat_Prefabs pref;

    public Texture2D defaut;

    public Texture2D pointer;

    [Header("GoTo")]
    public Texture2D haut;
    public Texture2D bas;
    public Texture2D gauche;
    public Texture2D droite;

    public void Update()
    {
        if (!Pause.isPaused)
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                // Tags are tested from the top and the first match wins. While notes are open,
                // only ClickableUI gets the pointer. The four GoTo arrows are also skipped while
                // an item is being dragged, and those cases fall through to the default cursor.
                if (hit.collider.gameObject.tag == "Clickable" && !Dat_Game.notesOpen)
                {
                    // The second argument is the hotspot, the pixel in the texture that marks the
                    // click point.
                    Cursor.SetCursor(pointer, new Vector2(12, 4), CursorMode.Auto);
                }
                else if (hit.collider.gameObject.tag == "Prefab_Inventaire" && !Dat_Game.notesOpen)
                {
                    Cursor.SetCursor(pointer, new Vector2(12, 4), CursorMode.Auto);
                }
                else if (hit.collider.gameObject.tag == "GoToH" && !ItemDrag.dragmode && !Dat_Game.notesOpen)
                {
                    // Each direction texture has its own hotspot, for example (32, 8) for haut and
                    // (32, 58) for bas.
                    Cursor.SetCursor(haut, new Vector2(32, 8), CursorMode.Auto);
                }
                else if (hit.collider.gameObject.tag == "GoToB" && !ItemDrag.dragmode && !Dat_Game.notesOpen)
                {
                    Cursor.SetCursor(bas, new Vector2(32, 58), CursorMode.Auto);
                }
                else if (hit.collider.gameObject.tag == "GoToG" && !ItemDrag.dragmode && !Dat_Game.notesOpen)
                {
                    Cursor.SetCursor(gauche, new Vector2(8, 32), CursorMode.Auto);
                }
                else if (hit.collider.gameObject.tag == "GoToD" && !ItemDrag.dragmode && !Dat_Game.notesOpen)
                {
                    Cursor.SetCursor(droite, new Vector2(56, 32), CursorMode.Auto);
                }
                else if (hit.collider.gameObject.tag == "ClickableUI" && Dat_Game.notesOpen)
                {
                    Cursor.SetCursor(pointer, new Vector2(12, 4), CursorMode.Auto);
                }
                else
                {
                    Cursor.SetCursor(defaut, new Vector2(12, 4), CursorMode.Auto);
                }
            }
            else
            {
                Cursor.SetCursor(defaut, new Vector2(12, 4), CursorMode.Auto);
            }
        }
        else
        {
            // While paused, the default cursor is forced whatever is under the mouse.
            Cursor.SetCursor(defaut, new Vector2(12, 4), CursorMode.Auto);
        }
    }

    //Start erreur noope quand on active qqch 
    public void StartNope()
    {
        // Nothing is played, spawned or counted while notes are open or the game is paused.
        if(!Dat_Game.notesOpen && !Pause.isPaused)
        {
            SoundManager.Instance.Play(72);
            Instantiate(pref.cursorNope, new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x + 0.45f, Camera.main.ScreenToWorldPoint(Input.mousePosition).y - 0.6f, 0), Quaternion.identity);
            Dat_Game.nopeCounter += 1;
        }
    }

    /// <summary>
    /// Works like StartNope() but gives the marker the rotation of trans instead of identity; trans
    /// must not be null.
    /// </summary>
    public void StartNope(Transform trans)
    {
        if (!Dat_Game.notesOpen && !Pause.isPaused)
        {
            SoundManager.Instance.Play(72);
            Instantiate(pref.cursorNope, new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x + 0.45f, Camera.main.ScreenToWorldPoint(Input.mousePosition).y - 0.6f, 0), trans.rotation);
            Dat_Game.nopeCounter += 1;
        }
    }
}
