/*
 * Once, at start, shrinks the attached camera's viewport so the picture keeps a 16:9 ratio, with
 * centered bars either above and below or at the sides.
 */
using UnityEngine;

public class ControllingCameraAspectScript : MonoBehaviour
{
    void Start()
    {
        float targetaspect = 16.0f / 9.0f;
        float windowaspect = (float)Screen.width / Screen.height;
        float scaleheight = windowaspect / targetaspect;

        Camera camera = GetComponent<Camera>();

        // Narrower screens are letterboxed; for example, 4:3 gives 1.333 / 1.778 = 0.75, so the
        // viewport is 75% tall with a 12.5% bar at top and bottom.
        if (scaleheight < 1.0f)
        {
            Rect rect = camera.rect;

            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;

            camera.rect = rect;
        }
        else // add pillarbox
        {
            // Wider screens are pillarboxed; for example, a 2.333 ratio gives a scaleheight of
            // 1.3125 and a viewport width of about 0.76.
            float scalewidth = 1.0f / scaleheight;

            Rect rect = camera.rect;

            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;

            camera.rect = rect;
        }
    }
}
