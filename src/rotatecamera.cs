/*
 * Turns this object about its local up axis each frame, following horizontal mouse input.
 */
using UnityEngine;

public class rotatecamera : MonoBehaviour
{

    /// <summary>
    /// Degrees of turn per unit of axis value, applied every frame.
    /// </summary>
    public float speed;

    void Update()
    {
        transform.Rotate(0, CFInput.GetAxis("Mouse X") * speed, 0);
    }
}
