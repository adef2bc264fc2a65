/*
 * Adds nothing beyond running its MonoBehaviourExt base update each frame.
 */
using UnityEngine;

public class Particle : MonoBehaviourExt {

    void Start()
    {
    }

    void Update()
    {
        base.Update();
    }
}
