using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnBall : MonoBehaviour {
    public GameObject Balls;
    //random gfenerator balls outcome

    /* Spawns balls infinately */
    IEnumerator Start() {
        var ball = Instantiate (Balls);
        // Integer Range excludes its maximum, so the sideways offset is a whole number from -10 to
        // 9.
        ball.transform.position = transform.position + new Vector3 (Random.Range (-10, 10), 0, 0);
        // Each new ball follows one second after the last.
        yield return new WaitForSeconds (1);
        // Don't forget to loop over the function.
        StartCoroutine (Start());
    }

    /* Update is called once per frame */
    void Update() {}
}
