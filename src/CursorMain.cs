/*
 * Hides the system cursor and moves this object to the mouse's world position every frame.
 */
using UnityEngine;

public class CursorMain : MonoBehaviour
{
    void Start()
    {
        Cursor.visible = false;
    }

    void Update()
    {
        Vector2 cursorPos;
        cursorPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = cursorPos;
    }
}
