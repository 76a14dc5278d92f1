/*
 * Each frame, fits the attached camera's viewport to a 1.87 width-to-height ratio, with black bars
 * either above and below or at the sides, and keeps the viewport centered.
 */
using UnityEngine;

public class CameraAspect : MonoBehaviour
{
    void Update()
    {
        float cameraAspectRatio = 1.87f;
        // At 1920x1080 this is 1.778 / 1.87 ≈ 0.95, so the viewport gets height 0.95 and y 0.025.
        float currentAspectRatioScale = ((float)Screen.width / (float)Screen.height) / cameraAspectRatio;
        Camera camera = null;

        if (GetComponent<Camera>())
            camera = GetComponent<Camera>();

        if (camera != null)
        {

            GL.Clear(true, true, Color.black);
            Rect rect;
            if (currentAspectRatioScale < 1)
            {
                rect = camera.rect;
                rect.width = 1f;
                rect.height = currentAspectRatioScale;
                rect.x = 0;
                rect.y = (1f - currentAspectRatioScale) / 2f;
                camera.rect = rect;
            }
            else
            {
                // At 2560x1080 the scale is ≈ 1.27, so the width is ≈ 0.79 and x is ≈ 0.105.
                float scalewidth = 1.0f / currentAspectRatioScale;

                rect = camera.rect;
                rect.width = scalewidth;
                rect.height = 1;
                rect.x = (1.0f - scalewidth) / 2.0f;
                rect.y = 0;
                camera.rect = rect;
            }
        }
    }
}
