// Small replacement for iTween: ScaleTo scales the axes named in the hash ("x", "y") linearly
// to their values over "time" seconds, then stops.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    Hashtable args;
    Vector3 from;
    float elapsed, time;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    /// <summary>
    /// Hash keys other than x, y and time, such as an ease type, are ignored; iTween honours them.
    /// </summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.from = target.transform.localScale;
        tween.time = Convert.ToSingle(args["time"]);
    }

    void Update()
    {
        elapsed = Math.Min(elapsed + Time.deltaTime, time);
        float part = elapsed / time;
        var scale = transform.localScale;
        scale.x = Towards(from.x, "x", part);
        scale.y = Towards(from.y, "y", part);
        transform.localScale = scale;
        enabled = part < 1;
    }

    float Towards(float start, string axis, float part)
    {
        return args.ContainsKey(axis) ? start + (Convert.ToSingle(args[axis]) - start) * part : start;
    }
}
