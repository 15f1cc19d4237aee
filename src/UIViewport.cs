using UnityEngine;

/// <summary>
/// This script can be attached to any camera in order to have it's viewport rectangle be relative to
/// some arbitrary point on the screen, such as one of the UIAnchors. As an added bonus it will also
/// adjust the camera's size when its rectangle gets changed, ensuring that there are no distortions
/// in the visuals.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    /// <summary>
    /// Source camera used for read values.
    /// </summary>

    public Camera sourceCamera;

    /// <summary>
    /// Top-left corner of the viewport.
    /// </summary>

    public Transform topLeft;

    /// <summary>
    /// Bottom-right corner of the viewport.
    /// </summary>

    public Transform bottomRight;

    /// <summary>
    /// Sizing value used when the viewport's rectangle is at its maximum.
    /// </summary>

    public float fullSize = 1f;

    Camera mCam;

    /// <summary>
    /// Cache the camera and find the source.
    /// </summary>

    void Start ()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    /// <summary>
    /// Update the camera's rectangle and size.
    /// </summary>

    void LateUpdate ()
    {
        // Runs in LateUpdate so the anchors have already moved this frame. Nothing happens unless
        // both anchors are set.
        if (topLeft != null && bottomRight != null)
        {
            Vector3 screenMin = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 screenMax = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen y grows upward, so the bottom-right anchor gives the bottom edge. For a
            // 1000x800 screen with anchors at (100,600) and (500,200), the rect is (0.1, 0.25,
            // 0.4, 0.5).
            Rect rect = new Rect(
                screenMin.x / Screen.width,
                screenMax.y / Screen.height,
                (screenMax.x - screenMin.x) / Screen.width,
                (screenMin.y - screenMax.y) / Screen.height);

            // The size scales with the viewport height, so a half-height rect gets half of
            // fullSize.
            float screenSize = fullSize * rect.height;

            // Assign only on change so the camera isn't rewritten every frame.
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != screenSize) mCam.orthographicSize = screenSize;
        }
    }
}
