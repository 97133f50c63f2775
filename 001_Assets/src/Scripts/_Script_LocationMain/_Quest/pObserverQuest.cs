/*
 * Measures how far its object travels. Each frame the position changes, the step length is added
 * to value. Once the total exceeds maxvalue, mQuest.UpdateConditions(id) is called and this
 * component destroys itself immediately.
 */
using UnityEngine;

public class pObserverQuest : MonoBehaviour {

    float maxvalue;
    string id;

    Transform current;

    Vector3 position;
    float value;
    Vector3 tempPosition;
    /// <summary>
    /// Must be called before the first Update, which reads current.
    /// </summary>
    public void Initiate(GameObject _receiver, float _maxValue, string _id, string _functionName)
    {
        current = transform;
        maxvalue = _maxValue;
        id = _id;
        position = current.position;
    }

    void Update()
    {
        tempPosition = current.position;
        if (position != tempPosition)
        {
            value += (position - tempPosition).magnitude;
            if (value > maxvalue)
            {
                mQuest.UpdateConditions(id);
                DestroyImmediate(this);
            }
            else
            {
                position = tempPosition;
            }
        }
    }
}
