/*
 * Static helpers that convert between polar and Cartesian vectors in degrees, build a cached
 * rainbow gradient, and remove objects either by destroying them or by returning them to a pool.
 */
using PathologicalGames;
using UnityEngine;

public static class H
{
    private static Gradient _rainbowGradien;

    /// <summary>
    /// The angle is in degrees; for example, angle 90 and length 2 give (0, 2, 0).
    /// </summary>
    public static Vector3 PolarToCartesian(float angle, float length)
    {
        return new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad))
            * length;
    }

    public static void CartesianToPolar(Vector2 vector, out float angle, out float height)
    {
        height = vector.magnitude;
        // Atan2 yields degrees between -180 and 180, so (0, -1) gives angle -90 and height 1.
        angle = Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
    }

    public static Gradient RainbowGradient()
    {
        // The gradient is built once and the same instance is returned to every caller, so
        // changing it alters all later results.
        if (_rainbowGradien == null)
        {
            _rainbowGradien = new Gradient();
            GradientColorKey[] ColorKeys = new GradientColorKey[7];
            ColorKeys[0].color = new Color(1, 0, 0);
            ColorKeys[1].color = new Color(1, 0, 1);
            ColorKeys[2].color = new Color(0, 0, 1);
            ColorKeys[3].color = new Color(0, 1, 1);
            ColorKeys[4].color = new Color(0, 1, 0);
            ColorKeys[5].color = new Color(1, 1, 0);
            // Red sits at both ends so the colours wrap around, and the keys are spaced at sixths.
            ColorKeys[6].color = new Color(1, 0, 0);
            ColorKeys[0].time = 0;
            ColorKeys[1].time = 1F / 6F;
            ColorKeys[2].time = 2F / 6F;
            ColorKeys[3].time = 3F / 6F;
            ColorKeys[4].time = 4F / 6F;
            ColorKeys[5].time = 5F / 6F;
            ColorKeys[6].time = 6F / 6F;
            _rainbowGradien.colorKeys = ColorKeys;
        }

        return _rainbowGradien;
    }

    public static Color RandomRainbowColor()
    {
        return RainbowGradient().Evaluate(Random.Range(0, 1f));
    }

    public static void DestroyOrDespawn(Object objToDestroy, SpawnPool pool = null, float delay = 0)
    {
        if (pool == null)
        {
            if (delay > 0)
            {
                Object.Destroy(objToDestroy, delay);
            }
            else
            {
                Object.Destroy(objToDestroy);
            }
        }
        else
        {
            // With a pool, the object is despawned by its transform and reparented under the
            // pool's transform; an Object that is neither a Component nor a GameObject is left
            // untouched.
            if (objToDestroy is Component)
            {
                pool.Despawn((objToDestroy as Component).transform, delay, pool.transform);
            }
            else if (objToDestroy is GameObject)
            {
                pool.Despawn((objToDestroy as GameObject).transform, delay, pool.transform);
            }
        }
    }
}
