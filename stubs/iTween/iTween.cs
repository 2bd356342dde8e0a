// Stand-in for the iTween tween package: MoveTo carries an object along a named path's nodes over
// "time" seconds of scaled time with the easeInSine easing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInSine }

    Vector3[] path;
    float time, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.path = (Vector3[])args["path"];
        tween.time = Convert.ToSingle(args["time"]);
    }

    void Update()
    {
        elapsed = Math.Min(elapsed + Time.deltaTime, time);
        // Every tween eases in with a sine and ignores any easetype it is given, and PointAt runs
        // along straight segments, where iTween follows a curve through the nodes.
        var eased = 1 - (float)Math.Cos(elapsed / time * Math.PI / 2);
        transform.position = PointAt(eased);
        if (elapsed >= time) Destroy(this);
    }

    /// <summary>The point at a fraction of the path's length.</summary>
    Vector3 PointAt(float fraction)
    {
        var left = fraction * Enumerable.Range(1, path.Length - 1).Sum(i => (path[i] - path[i - 1]).magnitude);
        for (int i = 1; i < path.Length; i++)
        {
            var length = (path[i] - path[i - 1]).magnitude;
            if (left <= length && length > 0) return path[i - 1] + (path[i] - path[i - 1]) * (left / length);
            left -= length;
        }
        return path[path.Length - 1];
    }
}

public class iTweenPath : MonoBehaviour
{
    public string pathName;
    public List<Vector3> nodes = new List<Vector3>();

    public static Vector3[] GetPath(string requestedName) =>
        FindObjectsOfType<iTweenPath>().FirstOrDefault(p => p.pathName == requestedName)?.nodes.ToArray();
}
