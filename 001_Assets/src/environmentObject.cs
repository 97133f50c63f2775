using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Игровое (необработаемое) окружение интерфейса.
/// </summary>
public class environmentObject : worldObject
{
    /// <summary>Объект игрового окружения.</summary>
    public bool Decor;

    public void Grow(float scale, float time)
    {
        StartCoroutine(_Grow(scale, time));
    }

    IEnumerator _Grow(float scale, float time)
    {
        // The object grows from scale up to full size over time seconds.
        float t = 0f, rate = 1f / time;
        Vector3 startScale = Vector3.one * scale;

        while(t < 1)
        {
            t += Time.deltaTime * rate;
            currentTransform.localScale = Vector3.Lerp(startScale, Vector3.one, t);
            yield return null;
        }

        // The collider is enabled only after growth, so the object cannot be clicked while
        // growing.
        GetComponent<Collider>().enabled = true;
    }

    /// <summary> called when cursor goes over / out of this game object </summary>
    public override void OnHoverPointer(bool _isOver) { base.OnHoverPointer(_isOver); }

    /// <summary>Используется для обычнх процессов.</summary>
    public override void StartProcess() { base.StartProcess(); }

    public override void EndProcess(WorkerBehavior worker, bool isFishing = false, bool needAward = true)
    {
        base.EndProcess(worker, false);
    }
}
