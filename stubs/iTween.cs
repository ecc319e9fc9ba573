// Stand-in for the iTween library: MoveTo and RotateTo set the position or rotation to the hash's
// x, y and z at once, skipping the animation.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType { linear, easeOutBack }
    public enum LoopType { loop }

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        target.transform.position = Apply(target.transform.position, args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        target.transform.eulerAngles = Apply(target.transform.eulerAngles, args);
    }

    static Vector3 Apply(Vector3 v, Hashtable args)
    {
        if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
        return v;
    }
}
