/*
 * Moves the object straight up at Speed/100 world units per second, keeping its x and z unchanged.
 */
using UnityEngine;

public class ArcadeDeathSawBehaviour : MonoBehaviour
{
    public float Speed;
	
	// Update is called once per frame
	void Update () {
	    var s = Speed/100f*Time.deltaTime;
        gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position,
            new Vector3(gameObject.transform.position.x, 100000000, gameObject.transform.position.z), s);
	}
}
