/*
 * Lets Unity's serializer handle a Dictionary by copying it into parallel key and value lists
 * before serialization and rebuilding it from those lists afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Serialization<TKey, TValue> : ISerializationCallbackReceiver
{
    [SerializeField]
    List<TKey> keys;

    [SerializeField]
    List<TValue> values;

    Dictionary<TKey, TValue> target;
    public Serialization(Dictionary<TKey, TValue> target)
    {
        this.target = target;
    }

    public Dictionary<TKey, TValue> ToDictionary() { return target; }

    public void OnBeforeSerialize()
    {
        keys = new List<TKey>(target.Keys);
        values = new List<TValue>(target.Values);
    }

    public void OnAfterDeserialize()
    { 
        // Only pairs present in both lists are used; extra keys or values are ignored.
        var count = System.Math.Min(keys.Count, values.Count);
        // A new dictionary is built, so the one passed to the constructor is not updated and the
        // result must be read through ToDictionary. A duplicate key makes Add throw.
        target = new Dictionary<TKey, TValue>();
        for (var i = 0; i < count; ++i)
        {
            target.Add(keys[i], values[i]);
        }
    }
}
