/*
 * Waits delay seconds, then sets obj active or inactive; it runs only when passed to
 * StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameEvents : MonoBehaviour
{

    public static IEnumerator stateafterdelay(GameObject obj, float delay, bool state)
    {

        yield return new WaitForSeconds(delay);
        obj.SetActive(state);

    }
}
