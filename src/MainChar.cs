/*
 * Shows the player character: SwicthAnimation sets the Animator State and marks it playing,
 * ChageAnimation swaps its sprite, and the effect methods start, pause or hide the ChargeEffect
 * found in Awake.
 */
using UnityEngine;

public class MainChar : MonoBehaviourExt {

    private bool mIsPlay;
    private ChargeEffect chargeEffect;

    [SerializeField] SpriteRenderer spriteRenderer;
    [SerializeField] Sprite[] sprite;

    protected void Awake()
    {
        base.Awake();
        gameObjectExt.SetShow(false);
        // Needs an object named ChargeEffect in the scene; Find returns null otherwise, and
        // GetComponent then throws.
        chargeEffect = GameObject.Find("ChargeEffect").GetComponent<ChargeEffect>();
        chargeEffect.gameObjectExt.SetActive(false);
        ChageAnimation(0);
    }

    // Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        base.Update();
	}


    public void AnimationEnd()
    {
        mIsPlay = false;
    }

    public void SwicthAnimation(int index)
    {
        gameObjectExt.AnimatorSetState("State", index);
        gameObjectExt.SetShow(true);
        mIsPlay = true;
    }

    /// <summary>
    /// Reports not playing while the renderer has no sprite, whatever mIsPlay holds.
    /// </summary>
    public bool isPlay()
    {
        if (gameObjectExt.mSpriteRenderer.sprite == null) 
        {
           return false;
        }
        return mIsPlay;

    }
    public void StartEffect()
    {
        chargeEffect.gameObjectExt.SetActive(true);
        chargeEffect.SetPause(false);
        chargeEffect.Reset();
    }

    public void StopEffect()
    {
        chargeEffect.SetPause(true);
    }
    public void ClearEffect()
    {
        chargeEffect.gameObjectExt.SetActive(false);
    }

    /// <summary>
    /// Main uses indices 0 to 2, so the sprite array needs at least three entries.
    /// </summary>
    public void ChageAnimation(int anime) {
        spriteRenderer.sprite = sprite [anime];
    }
}
