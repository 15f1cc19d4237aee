using UnityEngine;

public class FollowTheBall : MonoBehaviour {

    //A float saved up
	private float thePosition;
    private float thePositionY;
    private GameObject theBall;
    public float SpeedOfTheEnemy = 3000f;

	// Use this for initialization
	void Start () {
        // GameObject.Find returns null when nothing is named "BallTennis", and the .gameObject
        // access then throws, so that object must exist before Start runs.
        theBall = GameObject.Find("BallTennis").gameObject;
        thePosition = theBall.transform.position.z;
        thePositionY = theBall.transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
        

		// Each axis moves at most SpeedOfTheEnemy per frame, stopping at the ball, not scaled by
		// Time.deltaTime, so tracking speed depends on frame rate. Equal values leave the axis unchanged.
		if (theBall.transform.position.z>thePosition)
        {
            thePosition = Mathf.Min(thePosition + SpeedOfTheEnemy, theBall.transform.position.z);
           
        }
        else if(theBall.transform.position.z<thePosition)
        {
            thePosition = Mathf.Max(thePosition - SpeedOfTheEnemy, theBall.transform.position.z);
         }

        if (theBall.transform.position.y > thePositionY)
        {
            thePositionY = Mathf.Min(thePositionY + SpeedOfTheEnemy, theBall.transform.position.y);

        }
        else if (theBall.transform.position.y < thePositionY)
        {
            thePositionY = Mathf.Max(thePositionY - SpeedOfTheEnemy, theBall.transform.position.y);
        }

        // X is kept, so only height and depth follow the ball.
        transform.position=new Vector3(transform.position.x,thePositionY,thePosition);
    }
}
