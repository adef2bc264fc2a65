/*
 * Sets the frame rate, holds the camera for other code, and calcAspect computes a viewport rect
 * that fits an m_x_size by m_y_size aspect on the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainCamera : MonoBehaviour {

	Camera cam;
    public float m_x_size = 1242f;
    public float m_y_size = 2208f;

    void Awake () {
        Application.targetFrameRate = 60;
        cam = GetComponent <Camera> ();
    }

    /// <summary>
    /// Letterboxes the view. Example: a 1125 × 2436 screen against 1242 × 2208 gives a ratio of
    /// about 0.821, so height 0.821 with bars of 0.0895 top and bottom; wider screens get side bars
    /// instead.
    /// </summary>
    Rect calcAspect( float width, float height) {
        float wantAspect = width / height;
        float winAspect = (float)Screen.width / (float)Screen.height;
        float sumAspect = winAspect / wantAspect;
        Rect rect = new Rect (0, 0, 1f, 1f);
        if (1f > sumAspect) {
            rect.x = 0
                ;
            rect.y = (1f - sumAspect) / 2f;
            rect.width = 1f;
            rect.height = sumAspect;
        } else {
            float viewSize = 1f / sumAspect;
            rect.x = (1f - viewSize) / 2f;
            rect.y = 0;
            rect.width = viewSize;
            rect.height = 1f;
        }
        return rect;
    }
	
    public Camera getCamera()
    {
        return cam;
    }
}
