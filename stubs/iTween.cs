// Stand-in for the iTween animation library: a small working replacement of the two MoveTo forms the
// game calls; the object moves to the position, or along the path, over the time given.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3[] points = new Vector3[0];
    Vector3 from;
    float duration;
    float elapsed;

    public static void MoveTo(GameObject target, Vector3 position, float time) => Begin(target, new[] { position }, time);

    // Keys read: "path" (Transform[]) or "position" (Vector3), and "time"; the ease is linear.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        Vector3[] path = args["path"] is Transform[] nodes
            ? nodes.Select(n => n.position).ToArray()
            : new[] { (Vector3)args["position"] };
        Begin(target, path, time);
    }

    static void Begin(GameObject target, Vector3[] path, float time)
    {
        foreach (iTween running in target.GetComponentsInChildren<iTween>().Where(t => t.gameObject == target))
            DestroyImmediate(running);
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.points = path;
        tween.duration = time;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
        transform.position = Along(t);
        if (t >= 1) Destroy(this);
    }

    Vector3 Along(float t)
    {
        Vector3[] nodes = new[] { from }.Concat(points).ToArray();
        float total = 0;
        for (int i = 1; i < nodes.Length; i++) total += Vector3.Distance(nodes[i - 1], nodes[i]);
        float left = total * t;
        for (int i = 1; i < nodes.Length; i++)
        {
            float leg = Vector3.Distance(nodes[i - 1], nodes[i]);
            if (left <= leg && leg > 0) return nodes[i - 1] + (nodes[i] - nodes[i - 1]) * (left / leg);
            left -= leg;
        }
        return nodes[nodes.Length - 1];
    }
}
