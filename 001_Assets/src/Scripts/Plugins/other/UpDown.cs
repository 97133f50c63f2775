/*
 * Moves the object up and down forever between its starting height and delta_ above it, each leg
 * taking about time seconds.
 */
using UnityEngine;
using System.Collections;

public class UpDown : MonoBehaviour {


    public float delta_ = 1.5f;
    public float time = 1f;


    IEnumerator upDown()
    {

        Transform trans = transform;

        float rate = 1f / time;
        // Only y is rewritten, so the object stays at the x and z it had when the coroutine began.
        Vector3 pos = trans.position;
        float yMin = pos.y;
        float yMax = pos.y + delta_;

        float t = 0f; ;

        while(true)
        {
            while (t < 1f)
            {
                yield return null;
                t += rate * Time.smoothDeltaTime;
                pos.y = Mathf.Lerp(yMin, yMax, t);
                trans.position = pos;
            }

            float value = yMin;
            yMin = yMax;
            yMax = value;

            t = 0f;
        }

    }

    void Start()
    {
        StartCoroutine(upDown());
    }
}
