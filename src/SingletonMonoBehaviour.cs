/*
 * A generic base whose static instance is the first object of type T to run Awake, or the first
 * found by FindObjectOfType when Instance is read earlier. Any later duplicate destroys its own
 * component.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviourExt where T : SingletonMonoBehaviour<T> {

    protected static T instance;
    public static T Instance
    {
        get
        {
            if( instance == null) {
                instance = (T) FindObjectOfType(typeof(T));
                if( instance == null) {
                    Debug.LogWarning(typeof(T) + "is nothing");
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// This hides MonoBehaviourExt.Awake, so it calls that first to create gameObjectExt before
    /// claiming the instance.
    /// </summary>
    protected new void Awake() {
        base.Awake();
        CheckInstance();
    }

    protected bool CheckInstance() {
        if( instance == null) {
            instance = (T)this;
            return true;
        }else if( Instance == this) {
            return true;
        }
        // Only this component is destroyed, not its GameObject.
        Destroy(this);
        return false;
    }
}
