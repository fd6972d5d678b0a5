/*
 * Animates four objects growing to scale 1 along one axis each over two seconds, waits those two
 * seconds, then calls Initiate.Fade with "Menu", white and 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class loading : MonoBehaviour {

	public GameObject LoadingObj;
	public GameObject LoadingObj1;
	public GameObject LoadingObj2;
	public GameObject LoadingObj3;
    // Use this for initialization
    IEnumerator Start () {

		// Only x is tweened here and on LoadingObj2, y on the other two; untouched axes keep their
		// scale.
		iTween.ScaleTo (LoadingObj, iTween.Hash ("x", 1, "easetype", iTween.EaseType.linear, "time", 2));
		iTween.ScaleTo (LoadingObj1, iTween.Hash ("y", 1, "easetype", iTween.EaseType.linear, "time", 2));
		iTween.ScaleTo (LoadingObj2, iTween.Hash ("x", 1, "easetype", iTween.EaseType.linear, "time", 2));
		iTween.ScaleTo (LoadingObj3, iTween.Hash ("y", 1, "easetype", iTween.EaseType.linear, "time", 2));


		// Matches the tweens' two-second time, so Fade runs once they finish.
		yield return new WaitForSeconds (2);
		Initiate.Fade ("Menu", Color.white, 1);
	}
}
