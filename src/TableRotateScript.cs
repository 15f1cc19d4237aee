/*
 * Spins its object around the Y axis at speed degrees per second.
 */
using UnityEngine;

public class TableRotateScript : MonoBehaviour {

    public float speed;
	void Start () {
	
	}
	
	void Update () {
	
     transform.Rotate(0,speed * Time.deltaTime,0);
	}
}
