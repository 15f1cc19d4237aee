/*
 * Lets the player drag the bat with the pointer across a plane that faces the camera, at a fixed
 * height and with a forward limit. OnMouseDown sets up the plane and the grab offset that
 * OnMouseDrag relies on. Dragging the bat past x = 1 triggers the tutorial's serve step once.
 */
using UnityEngine;

public class DragByTouch_Tuto : MonoBehaviour 
{

	public static DragByTouch_Tuto _instance ;

	private bool ServiceDone;
	public static bool mb_BatRestore;

	
	float dist;
	Vector3 v3Offset;
	Plane plane;
	
	
	public Vector2 FirstPressDown;
	private Vector2 FirstPressDrag;
	private Vector2 FirstPressUp;
	public GameObject MainBat;
	
	public static bool mb_BatForces;

	public float DirectionToApply;
	public float ForceToApply;
	
	void Start () 
	{
		_instance = this;
		mb_BatRestore = true;
	}

	
	
	void OnMouseDown()
	{
		
		plane.SetNormalAndPosition (Camera.main.transform.forward, transform.position);
		var Ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		float Dist;
		plane.Raycast (Ray, out Dist);
		// The offset keeps the grabbed point under the pointer instead of snapping the bat's
		// centre to it.
		v3Offset = transform.position - Ray.GetPoint (Dist);
		FirstPressDown = Input.mousePosition ;
		
		
		mb_BatRestore = true;
		mb_BatForces = true;		
	}
	
	
	bool mb_ServeShown;
	void OnMouseDrag()
	{
		
			if(mb_BatRestore)
			{
				var Ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				float Dist;
				plane.Raycast (Ray, out Dist);
				Vector3 v3Pos = Ray.GetPoint (Dist);
				
				// Forward travel stops at z 4.5: a drag beyond that leaves the bat where it is
				// rather than clamping it.
				if (v3Pos.z + v3Offset.z + 0.1f <= 4.5f)
				{
					transform.position = new Vector3 (v3Pos.x + v3Offset.x, -0.4f, v3Pos.z + v3Offset.z + 0.1f);
				}
				
				
				
				if (transform.position.x <= 5f)
				{
					// The bat rolls 35 degrees per unit of x, as the AI bat does.
					transform.rotation  = Quaternion.Euler(0,180, transform.position.x * 35);
				}
				
				if (transform.position.x > 0)
				{
					transform.rotation  = Quaternion.Euler(0,180, transform.position.x * 35);
				}

				// Crossing x = 1 for the first time advances the tutorial to the serve
				// instruction; mb_ServeShown keeps it from repeating.
				if (transform.position.x > 1f)
				{
					if (transform.position.x > -1f && !mb_ServeShown)
					{
						mb_ServeShown = true;
						Debug.Log("---- Done ");
						TutorialHandler._instance.Show_Serve();
					}
				}
		}
		
		
	}
}
