/*
 * Slides the assigned player left or right while the first touch is moving, by the sign of the
 * touch's horizontal delta.
 */
using UnityEngine;

public class Touch : MonoBehaviour {


    public GameObject player;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount > 0)
        {
            // Only the Moved phase acts, and a zero x delta leaves the player in place.
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 touchDeltaPostion = Input.GetTouch(0).deltaPosition;
               
                if (touchDeltaPostion.x <0)
                {
                    // Translate works in the player's local space, and scaling by Time.deltaTime
                    // gives 10 units per second at any frame rate.
                    player.transform.Translate(Vector3.left * 10 * Time.deltaTime);
                   
                   
                }
                else if (touchDeltaPostion.x >0)
                {
                   
                    player.transform.Translate(Vector3.right * 10 * Time.deltaTime);

                }
                
                
                
                
            }
        }
	}
}
