/*
 * Keeps a fast-moving rigidbody from passing through colliders between frames. Start derives the
 * smallest half-size of its collider. Each Update, if the object moved farther than that since the
 * last frame, a raycast along the path looks for a skipped non-trigger collider and snaps the
 * object back to just short of the hit point.
 */
using UnityEngine;

public class PerffectBallcollision : MonoBehaviour
{
    public bool SendTriggerMessage;
    public LayerMask myLayermask = -1;
    float mySkinWidth = 0.1f;
    float mfMinExtent;
    float mfPartialExtent;
    float mfSqrMinExtent;
    Vector3 mvPreviousPosition;
    Rigidbody myRigidBody;
    Collider myCollider;


    // Use this for initialization
    void Start()
    {
        myRigidBody = GetComponent<Rigidbody>();
        myCollider = GetComponent<Collider>();
        mvPreviousPosition = myRigidBody.transform.position;
        mfMinExtent = Mathf.Min(myCollider.bounds.extents.x, myCollider.bounds.extents.y,
            myCollider.bounds.extents.z);
        // With extents of 0.5, the minimum is 0.5, the partial extent 0.45 and the squared
        // threshold 0.25, so any step over 0.5 units triggers the check.
        mfPartialExtent = mfMinExtent * (1f - mySkinWidth);
        mfSqrMinExtent = mfMinExtent * mfMinExtent;
    }


    void Update()
    {
        Vector3 movementThisStep = myRigidBody.position - mvPreviousPosition; // get the change in position;
        float movementSqrMagnitude = movementThisStep.sqrMagnitude;

        // if the change is larger than the sphere itself (the minimum extent)
        if (movementSqrMagnitude > mfSqrMinExtent)
        {
            float movementMagnitude = Mathf.Sqrt(movementSqrMagnitude);
            RaycastHit hitInfo;

            // check for obstructions we might have missed 
            if (Physics.Raycast(mvPreviousPosition, movementThisStep, out hitInfo, movementMagnitude, myLayermask.value))
            {
                if (!hitInfo.collider)
                    return;

                if (hitInfo.collider.isTrigger)
                    print("Hitting");

                if (!hitInfo.collider.isTrigger)
                    myRigidBody.transform.position = hitInfo.point - (movementThisStep / movementMagnitude * mfPartialExtent);
            }
        }
        // Stored after any snap, so the next step is measured from the corrected position.
        mvPreviousPosition = myRigidBody.transform.position;
    }
}
