// Stand-in for NGUI's TweenPosition: while enabled it moves its object from one local position to
// another over a duration of scaled time, then disables itself.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1;
    float startTime;

    void OnEnable()
    {
        startTime = Time.time;
        transform.localPosition = from;
    }

    void Update()
    {
        float k = duration <= 0 ? 1 : (Time.time - startTime) / duration;
        transform.localPosition = Vector3.Lerp(from, to, k);
        if (k >= 1) enabled = false;
    }
}
