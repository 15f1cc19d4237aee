/*
 * Drags its own object with the mouse. A press moves it to the cursor 5 units from the camera, and
 * while the button is held it follows the cursor at that depth, keeping the offset captured at the
 * press. GetClickedObject returns the object whose collider is hit by a ray through the cursor.
 */
using UnityEngine;

public class mousefollow : MonoBehaviour {
	private bool _mouseState;
	private GameObject target;
	public Vector3 screenSpace;
	public Vector3 offset;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update()
	   {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 v3 = Input.mousePosition;
            // Sets the distance from the camera at which the press point is placed.
            v3.z = 5.0f;
            v3 = Camera.main.ScreenToWorldPoint(v3);
            transform.position = v3;
            target = gameObject;
            if (target != null)
            {
                _mouseState = true;
                screenSpace = Camera.main.WorldToScreenPoint(target.transform.position);
                offset = target.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
            }
        }

        // Releasing the button stops the follow, and the object stays where it was last moved.
        if (Input.GetMouseButtonUp(0))
        {
            _mouseState = false;
        }

        if (_mouseState)
        {
            Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
            Vector3 targetPos = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
            target.transform.position = targetPos;
        }
	}
	GameObject GetClickedObject(out RaycastHit hit){
		GameObject target =null;
		Ray ray= Camera.main.ScreenPointToRay(Input.mousePosition);
		// When nothing is hit, target stays null and null is returned.
		if(Physics.Raycast(ray.origin,ray.direction *10,out hit)){
			target =	hit.collider.gameObject;
		}
		return target;
	}
}
