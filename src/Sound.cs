/*
 * One-shot sound effect: Init sets the volume, clip and pitch and starts playback, and Update
 * destroys the object once the source stops playing.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{

    [SerializeField]
    private AudioSource audioSource;

    // Use this for initialization
    void Awakw()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!audioSource.isPlaying)
        {
            Destroy(gameObject);
        }
    }

    public void Init(AudioClip se, float volume = 1, bool isDestroy = false, float pitch = 1)
    {
        if (!isDestroy)
        {
            // Unless isDestroy is true, the effect survives scene loads until it finishes.
            DontDestroyOnLoad(this);
        }
        audioSource.volume = volume;
        audioSource.clip = se;
        audioSource.pitch = pitch;
        audioSource.Play();
    }
}
