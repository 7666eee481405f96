// Stand-in for the iTween asset: MoveBy and RotateBy with the keys x, y, z, time, delay, easeType, loopType.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private bool _rotate;
    private Vector3 _amount;
    private float _time = 1f;
    private float _delay;
    private string _easeType = "easeOutExpo";
    private string _loopType = "none";
    private static readonly string[] _easeTypes = { "linear", "easeOutExpo", "easeInOutExpo", "easeInOutBack" };

    #region Calls
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, args, false, 1f);
    }

    // RotateBy counts in full turns.
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Launch(target, args, true, 360f);
    }

    /// <summary>
    /// Only x, y, z, time, delay, easeType and loopType are read; iTween's other keys, such as
    /// oncomplete or speed, are ignored here, while iTween acts on them.
    /// </summary>
    private static void Launch(GameObject target, Hashtable args, bool rotate, float unit)
    {
        iTween tween = target.AddComponent<iTween>();
        tween._rotate = rotate;
        tween._amount = new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f)) * unit;
        tween._time = Number(args, "time", 1f);
        tween._delay = Number(args, "delay", 0f);
        if (args.ContainsKey("easeType"))
        {
            tween._easeType = args["easeType"].ToString();
            // Only these four ease curves exist here, unlike iTween's full set; any other name is
            // logged and runs linear.
            if (Array.IndexOf(_easeTypes, tween._easeType) < 0)
            {
                Debug.Log("iTween: unknown easeType " + tween._easeType + ", linear used");
                tween._easeType = "linear";
            }
        }
        if (args.ContainsKey("loopType"))
        {
            tween._loopType = args["loopType"].ToString();
        }
    }

    private static float Number(Hashtable args, string key, float absent)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : absent;
    }
    #endregion

    #region Running
    private IEnumerator Start()
    {
        if (_delay > 0)
        {
            yield return new WaitForSeconds(_delay);
        }
        Vector3 from = _rotate ? transform.localRotation.eulerAngles : transform.position;
        float duration = Math.Max(_time, 0.0001f);
        float elapsed = 0;
        bool back = false;
        while (true)
        {
            elapsed += Time.deltaTime;
            float p = Math.Min(elapsed / duration, 1f);
            Vector3 value = from + _amount * Ease(_easeType, back ? 1f - p : p);
            if (_rotate)
            {
                transform.localRotation = Quaternion.Euler(value);
            }
            else
            {
                transform.position = value;
            }
            if (p >= 1f)
            {
                if (_loopType != "loop" && _loopType != "pingPong")
                {
                    Destroy(this);
                    yield break;
                }
                // loop starts again from the start; pingPong turns round.
                elapsed -= duration;
                back = _loopType == "pingPong" && !back;
            }
            yield return null;
        }
    }

    private static float Ease(string easeType, float t)
    {
        switch (easeType)
        {
            case "easeOutExpo":
                return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case "easeInOutExpo":
                if (t <= 0f || t >= 1f)
                {
                    return t <= 0f ? 0f : 1f;
                }
                return t < 0.5f ? 0.5f * Mathf.Pow(2f, 20f * t - 10f) : 1f - 0.5f * Mathf.Pow(2f, 10f - 20f * t);
            case "easeInOutBack":
                const float s = 1.70158f * 1.525f;
                float u = t * 2f;
                if (u < 1f)
                {
                    return 0.5f * u * u * ((s + 1f) * u - s);
                }
                u -= 2f;
                return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
            default:
                return t;
        }
    }
    #endregion
}
