/*
 * Moves a paddle from the mouse position each frame and estimates its velocity from the mouse's
 * world point, which other code reads through GetPaddleVel. The paddle follows the mouse only
 * inside a screen corner region and otherwise stays where it last was.
 */
using UnityEngine;

public class PaddleScript : MonoBehaviour {

    Vector2 paddleVel;
    float angleIncrement;
    float anglePosition;
    Quaternion from;
    Quaternion to;
    float zToAmount;

    // Use this for initialization
    void Start () {
        Debug.Log("Width: " + Screen.width + ", Height: " + Screen.height);
    }
	
	// Update is called once per frame
	void Update () {

        Vector2 mousePos = Input.mousePosition;
        Vector3 newWorldPos = Camera.main.ScreenToWorldPoint( new Vector3(  mousePos.x, 5, (mousePos.y)/10 ));


        // Only mouse positions inside the 480 by 180 pixel corner move the paddle.
        if (mousePos.x <= 480 && mousePos.y <= 180)
        {
            // Pixel coordinates are divided by 90 to get world x and z, keeping y unchanged: mouse
            // (480, 180) gives x 5.33 and z 2.
            transform.position = new Vector3((mousePos.x / 3) / 30, transform.position.y , (mousePos.y / 3) / 30);
        }

        // The cast to Vector2 keeps the x and y of the world offset and drops z. Dividing by
        // Time.deltaTime turns the offset into a per-second value before it is scaled by 5.
        paddleVel = ((Vector2)(Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, 75, mousePos.y)) - transform.position)) / Time.deltaTime * 5;

        
        from = transform.rotation;
        zToAmount = 90-transform.position.x;
        // The target roll is -45 degrees per world unit of x, so x 2 gives -90 degrees about z.
        to = Quaternion.Euler(0, 0, (transform.position.x)*-45 );

    }

    void FixedUpdate()
    {
    }

    /// <summary>
    /// Returns the value computed in the most recent Update.
    /// </summary>
    public Vector2 GetPaddleVel()
    {
        return paddleVel;
    }

    public void DrawDebugLine()
    {
        Vector3 backLeft = new Vector3(-Screen.width/2, Screen.height/2, -4.0f);
        Vector3 backRight = new Vector3(Screen.width, Screen.height, -4.0f);
        Debug.DrawLine(backLeft, backRight, Color.blue);
    }

}
