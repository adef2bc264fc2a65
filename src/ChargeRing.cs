/*
 * Controls the charge ring animation together with a spinning particle effect and a charge sound.
 * Awake creates the particle instance hidden. Play restarts the animator at state 1, resets the
 * ring's x and y scale to 1, shows the particle at the ring and plays the sound. Stop freezes the
 * animator and hides the particle. Update spins the particle 4 degrees per frame.
 */
using UnityEngine;

/// <summary>
/// 把持ダイスの演出で、リングが点滅する演出を制御するクラス
/// </summary>
public class ChargeRing : MonoBehaviourExt
{
	private bool mIsStop;

	[SerializeField] private AudioSource audioSource;
	private Particle particle;
	private ParticleSystem _particleSystem;
    private SpriteRenderer spriteRenderer;
    public SpriteRenderer SpriteRenderer
    {
        get
        {
            return spriteRenderer ?? (spriteRenderer = GetComponent<SpriteRenderer>());
        }
    }
	/// <summary>
	/// Resolved from the particle object on first access and cached.
	/// </summary>
	public ParticleSystem ParticleSystem { get { return _particleSystem ?? (_particleSystem = particle.GetComponent<ParticleSystem>()); } }

	new private void Awake()
	{
        base.Awake();
		// Created with a null parent, so the particle is moved to the ring's position on each
		// Play.
		particle = (Util.CreateInstance("Particle", null)).master.GetComponent<Particle>();
		particle.gameObjectExt.SetActive(false);
	}

	private void Start()
	{
	}

	new private void Update()
	{
        base.Update();
		particle.gameObjectExt.transformExt.AddLocalEulerAngleZ(4.0f);
	}

	public void AnimationEnd()
	{
		Debug.Log("test");
		// Plays the same charge sound effect that Play starts with.
		SoundManager.Instance.SEStart(SoundManager.SEID.Charge2);
	}

	public void Play()
	{
		mIsStop = false;
		gameObjectExt.SetActive(true);
		gameObjectExt.AnimatorSetState("State", 1);
		gameObjectExt.AnimatorSetSpeed(0.5f); 
		gameObjectExt.AnimatorSetTime(0d);

		// パーティクルシステム再生
		if (particle != null)
		{
			particle.gameObjectExt.transformExt.SetLocalPositionZ(-9.1f);
			particle.gameObjectExt.SetActive(true);
			particle.transform.position = transform.position;
		}

		// x and y return to 1 on every Play, because BustUp reads the shrinking x scale as the
		// charge.
		Vector3 newScale = Vector3.one;
		newScale.z = gameObjectExt.transform.localScale.z;
		gameObjectExt.transform.localScale = newScale;

		SoundManager.Instance.SEStart(SoundManager.SEID.Charge2);
	}

	// チャージが止まっているか
	public bool isStop()
	{
		return mIsStop;
	}
	
	public void Stop()
	{
        mIsStop = true;
        gameObjectExt.AnimatorSetSpeed(0f);
        // Stop freezes the animator but leaves the ring active; BustUp.Hide deactivates it.
        particle.gameObjectExt.SetActive(false);

    }
}
