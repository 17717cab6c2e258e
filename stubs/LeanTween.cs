// Replacement for LeanTween, which no registry serves: move carries an object to its target over
// the given seconds, frame by frame, in the Update of a hidden object that the engine's loop runs.
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    static LeanTween instance;
    readonly List<(GameObject obj, Vector3 from, Vector3 to, float start, float time)> tweens = new List<(GameObject, Vector3, Vector3, float, float)>();

    static LeanTween Instance()
    {
        // A new scene (Engine.Reset) needs its own tweening object.
        if (instance == null || !Engine.objects.Contains(instance.gameObject))
        {
            instance = new GameObject("~LeanTween").AddComponent<LeanTween>();
        }
        return instance;
    }

    public static void move(GameObject obj, Vector3 to, float time)
    {
        Instance().tweens.Add((obj, obj.transform.position, to, Time.time, time));
    }

    public static void cancel(GameObject obj)
    {
        Instance().tweens.RemoveAll(tween => tween.obj == obj);
    }

    void Update()
    {
        foreach (var tween in tweens.ToArray())
        {
            float t = tween.time <= 0f ? 1f : (Time.time - tween.start) / tween.time;
            tween.obj.transform.position = Vector3.Lerp(tween.from, tween.to, t);
            if (t >= 1f)
            {
                tweens.Remove(tween);
            }
        }
    }
}
