/*
 * Rotates the object by mouse drag while enabled. Horizontal motion turns it around its own Y
 * axis, and vertical motion around the world X axis.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    public Vector3 rotateSpeed = new Vector3(1.0f, 1.0f, 1.0f);
    
    bool bMouseRotating = false;

    Vector3 oldMousePosition;

    void LateUpdate()
    {
        if (bMouseRotating)
        {
            transform.Rotate(0, (oldMousePosition.x - Input.mousePosition.x) * rotateSpeed.y, 0, Space.Self);
            transform.Rotate((Input.mousePosition.y - oldMousePosition.y) * rotateSpeed.x, 0, 0, Space.World);
        }
        // Recorded every frame, even while off, so the first rotating frame uses a fresh delta.
        oldMousePosition = Input.mousePosition;
    }

    void EnableMouseRotating()
    {
        bMouseRotating = true;
        oldMousePosition = Input.mousePosition;
    }

    void DisableMouseRotating()
    {
        bMouseRotating = false;
    }
}
