using UnityEngine;

public class RotateScript : MonoBehaviour {

    public float speed;
	// Update is called once per frame
	void Update () {


       			
            // speed is in degrees per second about Z; a negative value spins the other way.
            transform.Rotate(0, 0, Time.deltaTime * speed);
	}
}
