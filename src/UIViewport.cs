using UnityEngine;

/// <summary>
/// Attaching this script to a camera makes it possible to utilize an orthographic camera inside the UI.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    /// <summary>
    /// Cache the camera.
    /// </summary>

    void Start()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    /// <summary>
    /// Constraint the camera to be within the anchor points.
    /// </summary>

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            // Only topLeft's active state decides whether this camera renders.
            if (topLeft.gameObject.activeInHierarchy)
            {
                Vector3 sourcePoint1 = sourceCamera.WorldToScreenPoint(topLeft.position);
                Vector3 sourcePoint2 = sourceCamera.WorldToScreenPoint(bottomRight.position);

                // Screen points become normalized viewport coordinates with the origin at
                // bottom-left, so bottomRight supplies y. On a 1000x800 screen, corners at
                // (100,600) and (500,200) give rect (0.1, 0.25, 0.4, 0.5).
                Rect rect = new Rect(sourcePoint1.x / Screen.width, sourcePoint2.y / Screen.height,
                    (sourcePoint2.x - sourcePoint1.x) / Screen.width,
                    (sourcePoint1.y - sourcePoint2.y) / Screen.height);

                // Scales size by the fraction of screen height the frame covers: fullSize 1 and
                // height 0.5 give 0.5.
                float orthoSize = fullSize * rect.height;

                // Update the rect
                if (rect != mCam.rect)
                {
                    mCam.rect = rect;
                }

                // Update the size
                if (mCam.orthographicSize != orthoSize)
                {
                    mCam.orthographicSize = orthoSize;
                }

                mCam.enabled = true;
            }
            else
            {
                mCam.enabled = false;
            }
        }
    }
}
