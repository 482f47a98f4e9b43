// Replacement for the third-party touch joystick SimpleTouchController. The UI delivers a drag on the
// joystick as Drag(pointer position) and its end as Release(); GetTouchPosition gives the stick's
// offset from the joystick's centre, in units of its radius, within the unit circle.
using UnityEngine;

public class SimpleTouchController : MonoBehaviour
{
    public float radius = 1f;

    private Vector2 touchPosition;

    public Vector2 GetTouchPosition
    {
        get { return touchPosition; }
    }

    public void Drag(Vector2 pointerPosition)
    {
        Vector2 offset = (pointerPosition - (Vector2)transform.position) / radius;
        touchPosition = offset.magnitude > 1f ? offset.normalized : offset;
    }

    public void Release()
    {
        touchPosition = Vector2.zero;
    }
}
