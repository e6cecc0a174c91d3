// Stand-in for the iTween plug-in: each tween waits out its delay on game time, then applies its end value and sends its onstart and oncomplete messages; no motion in between.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutSine
    }

    public enum LoopType
    {
        loop
    }

    private string kind;
    private Hashtable args;
    private float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        // An odd trailing argument is silently dropped here, while iTween's Hash logs an error and
        // returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, "from", args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, "rotateby", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

    private static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (args == null || elapsed < Number("delay", 0))
        {
            return;
        }
        Hashtable hash = args;
        args = null;
        Send(hash, "onstart");
        Apply(hash);
        Send(hash, "oncomplete");
        // Any looptype is ignored and the tween always ends after one pass, while iTween with
        // looptype loop starts it again without end.
        Destroy(this);
    }

    private float Number(string key, float fallback)
    {
        return args.Contains(key) ? System.Convert.ToSingle(args[key]) : fallback;
    }

    private void Send(Hashtable hash, string name)
    {
        string method = hash[name] as string;
        if (string.IsNullOrEmpty(method))
        {
            return;
        }
        GameObject target = (hash[name + "target"] as GameObject) ?? gameObject;
        if (hash.Contains(name + "params"))
        {
            target.SendMessage(method, hash[name + "params"]);
        }
        else
        {
            target.SendMessage(method);
        }
    }

    private void Apply(Hashtable hash)
    {
        bool local = hash.Contains("islocal") && (bool)hash["islocal"];
        switch (kind)
        {
            case "move":
                if (hash["path"] is Transform[] && ((Transform[])hash["path"]).Length > 0)
                {
                    Transform[] path = (Transform[])hash["path"];
                    hash["position"] = path[path.Length - 1].position;
                }
                if (local)
                    transform.localPosition = EndValue(hash, transform.localPosition, "position", 1);
                else
                    transform.position = EndValue(hash, transform.position, "position", 1);
                break;
            case "rotate":
                if (local)
                    transform.localEulerAngles = EndValue(hash, transform.localEulerAngles, "rotation", 1);
                else
                    transform.eulerAngles = EndValue(hash, transform.eulerAngles, "rotation", 1);
                break;
            case "rotateby":
                transform.localEulerAngles += EndValue(hash, Vector3.zero, "amount", 360);
                break;
            case "scale":
                transform.localScale = EndValue(hash, transform.localScale, "scale", 1);
                break;
        }
    }

    // The whole vector under vectorKey, else the current value with any of x, y, z replaced.
    private static Vector3 EndValue(Hashtable hash, Vector3 current, string vectorKey, float unit)
    {
        if (hash[vectorKey] is Vector3)
        {
            return (Vector3)hash[vectorKey] * unit;
        }
        if (hash.Contains("x")) current.x = System.Convert.ToSingle(hash["x"]) * unit;
        if (hash.Contains("y")) current.y = System.Convert.ToSingle(hash["y"]) * unit;
        if (hash.Contains("z")) current.z = System.Convert.ToSingle(hash["z"]) * unit;
        return current;
    }
}
