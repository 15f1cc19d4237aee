using UnityEngine;

public class Racket : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public GameObject opposingRacket;
    /// <summary>
    /// Needs a trigger collider on this object. The name check is exact and case-sensitive.
    /// </summary>
    void OnTriggerEnter(Collider thing){
      
    if (thing.name == "Ball")
        {
            // Throws when the ball has no Rigidbody. The ball stays at zero velocity after LookAt,
            // which only rotates it.
            thing.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            thing.transform.LookAt(opposingRacket.transform.position);
        }
    }
}
