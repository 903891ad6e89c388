/*
 * Pans this object along world X while the left mouse button is held and the pointer is in the
 * outer fifth of the screen on either side. Movement in each direction goes on only while x is
 * inside outerLeft or outerRight.
 */
using UnityEngine;

public class CameraDragMove : MonoBehaviour
{
    private Vector3 dragOrigin;
    public float dragSpeed = 2f;
    public bool cameraDragging = true;
    public float outerLeft = -10f;
    public float outerRight = 10f;

    void Update()
    {
        // On a 1000-pixel-wide screen, dragging works for x below 200 or above 800. The middle 600
        // pixels turn it off.
        float leftRegion = Screen.width * 0.2f;
        float rightRegion = Screen.width - leftRegion;
        
        if (Input.mousePosition.x < leftRegion)
        {
            cameraDragging = true;
        }
        else if (Input.mousePosition.x > rightRegion)
        {
            cameraDragging = true;
        }
        else
        {
            cameraDragging = false;
        }

        if (cameraDragging)
        {
            if (Input.GetMouseButtonDown(0))
            {
                dragOrigin = Input.mousePosition;

            }
            else if (Input.GetMouseButton(0))
            {
                // dragOrigin is kept for the whole hold, so each frame moves by the full offset
                // from the press point, and holding farther out pans faster.
                Vector3 pos =
                    Camera.main.ScreenToViewportPoint(Input.mousePosition -
                                                      dragOrigin);
                Vector3 move = new Vector3(pos.x*dragSpeed,0, 0);

                // The bound is checked before the step, so a position just inside it still takes
                // the whole step.
                if (move.x > 0)
                {
                    if (transform.position.x < outerRight)
                    {
                        transform.Translate(move, Space.World);
                    }
                }
                else
                {
                    if (transform.position.x > outerLeft)
                    {
                        transform.Translate(move, Space.World);
                    }
                }
            }
        }
    }
}
