/*
 * Wraps a Unity GameObject, creating an empty one when none is given, and caches its transform,
 * renderers, rigidbodies and Animator once at construction, so components added later are not seen
 * through these fields. It offers showing and hiding, colour setting and fading, Animator and
 * legacy Animation control, screen/world conversion through a static main camera, and an optional
 * TaskExecutor that the owner drives through TaskUpdate. The static mMainCamera is looked up by
 * the first construction and then shared by every instance and by the static conversion methods.
 * Destory hides the sprites, destroys the object at once and drops several references, after which
 * the methods that check master return early or false.
 */
using UnityEngine;


/*
 *  特殊仕様GameObject拡張クラス
 */
public class GameObjectExt{
    public GameObject master;
    public TransformExt transformExt;
    public Transform transform;
    public Renderer mRenderer;
    public Rigidbody mRigidbody;
    public SpriteRenderer mSpriteRenderer;
    public Rigidbody2D mRigidbody2d;
    protected TaskExecutor mTaskExcutor = null;
    public Animator animator = null;
    private AnimationEvent animEvent;

    //constructor
    public GameObjectExt(GameObject go=null){
        // A null argument is replaced by a new empty GameObject, so master is never null right
        // after construction.
        if(go == null){
            go = new GameObject();
        }
        master = go;
        transformExt = new TransformExt(master.transform);
        transform = master.transform;
        mRigidbody = master.GetComponent<Rigidbody>();
        mRenderer = master.GetComponent<Renderer>();
        mSpriteRenderer = master.GetComponent<SpriteRenderer>();
        mRigidbody2d = master.GetComponent<Rigidbody2D>();
        // Only the first construction performs the lookup, and it needs an object tagged
        // MainCamera that carries a MainCamera component; the result is kept in the static field
        // for every later instance.
        if(mMainCamera == null){
			mMainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MainCamera>();
        }
        animator = master.GetComponent<Animator>();
    }

    /// <summary>
    /// SetShow has to run first, because it returns early once master is null. DestroyImmediate
    /// removes the object at once rather than at the end of the frame.
    /// </summary>
    public void Destory(){
        SetShow(false);
        if(master != null){
            GameObject.DestroyImmediate(master);
            master = null;
        }
        transformExt = null;
        transform = null;
        mSpriteRenderer = null;
    }

    public void SetShow(bool flag){
        if(master == null){
            return;
        }
        // GetComponentsInChildren includes the master's own SpriteRenderer as well as those of its
        // descendants, so hiding or showing covers the whole hierarchy.
        SpriteRenderer[] list = master.GetComponentsInChildren<SpriteRenderer>();
        foreach(SpriteRenderer spriteRenderer in list){
            spriteRenderer.enabled = flag;
        }
    }
    /// <summary>
    /// Returns true as soon as any sprite in the hierarchy is enabled, and false when there are
    /// none at all.
    /// </summary>
    public bool IsShow(){
        if(master == null){
            return false;
        }
        SpriteRenderer[] list = master.GetComponentsInChildren<SpriteRenderer>();
        foreach(SpriteRenderer spriteRenderer in list){
            if(spriteRenderer.enabled){
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// The bounds are in world space, so the object's scale is included; without a SpriteRenderer
    /// the result is 0.
    /// </summary>
    public float getSpriteWidth(){
        if(mSpriteRenderer == null){
            return 0;
        }
        return mSpriteRenderer.bounds.size.x;
    }
    public float getSpriteHeight(){
        if(mSpriteRenderer == null){
            return 0;
        }
        return mSpriteRenderer.bounds.size.y;
    }
    /*
     * 空のプレハブ生成
     */
    public static GameObjectExt CreateInstance(string name){
        return Util.CreateInstance( name, null);
    }
    /*
     *  メインカメラ取得
     */
    public static MainCamera mMainCamera = null;
    /// <summary>
    /// Returns null until some GameObjectExt has been constructed and has filled mMainCamera.
    /// </summary>
    public static Camera GetMainCamera(){
        if(mMainCamera == null){
            return null;
        }
		return mMainCamera.getCamera();
    }
    //変数のインスタンス生成を行わないように、記録を行うbuf
    private static Vector3 _tempvec = new Vector3();
    //スクリーン座標からワールド座標に変換
	public static Vector3 GetScreenToWorldPoint(Vector3 v){
        Camera _camera = mMainCamera.getCamera();
        // The y coordinate is negated and z is set to the camera's near clip distance before
        // conversion. For example, (100, 50, z) becomes (100, -50, near).
        _tempvec.Set(v.x, -v.y, _camera.nearClipPlane);
        Vector3 workVec = _camera.ScreenToWorldPoint(_tempvec);
        return workVec;
    }
    //ワールド座標からスクリーン座標に変換
	public static Vector3 GetWorldToScreenPoint(Vector3 v){
        Camera _camera = mMainCamera.getCamera();
        // The same y flip and near-plane z are applied here too, so the z of the input is not
        // used.
        _tempvec.Set(v.x, -v.y, _camera.nearClipPlane);
        Vector3 workVec = _camera.WorldToScreenPoint(_tempvec);
        return workVec;
    }

    /// <summary>
    /// Each Animator method logs and does nothing, or returns 0, when the object had no Animator at
    /// construction.
    /// </summary>
    public void AnimatorSetState(string name,int value){
        if(animator == null){
            Debug.Log("no Animator");
            return;
        }
        animator.SetInteger(name,value);
        // After the integer parameter is set, the Animator restarts on the state named "null" in
        // its default layer.
        animator.Play("null");
    }
    public void AnimatorStop(){
        if(animator == null){
            Debug.Log("no Animator");
            return;
        }
        animator.Stop();
    }
    public void AnimatorPlay(){
        if(animator == null){
            Debug.Log("no Animator");
            return;
        }
        animator.Play("null");
    }
    public void AnimatorSetSpeed(float time){
        if(animator == null){
            Debug.Log("no Animator");
            return;
        }
        animator.speed = time;
    }
    public float AnimatorGetSpeed(){
        if(animator == null){
            Debug.Log("no Animator");
            return 0.0f;
        }
        return animator.speed;
    }
    public void AnimatorSetTime(double time){
        if(animator == null){
            Debug.Log("no Animator");
            return;
        }
        animator.SetTime(time);
    }
    public double AnimatorGetTime(){
        if(animator == null){
            Debug.Log("no Animator");
            return 0.0;
        }
        return animator.GetTime();
    }
    public double AnimatorGetCurrentTime(){
        if(animator == null){
            Debug.Log("no Animator");
            return 0.0;
        }
        // The modulo keeps only the progress within the current loop of layer 0. For example, a
        // normalizedTime of 2.25 gives 0.25.
        return (animator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1);
    }
    public AnimationClip GetAnimationClip(string name){
        // This uses UnityEngine.Object's bool conversion, so an Animator that has been destroyed
        // is treated as missing as well.
        if(animator == false){
            Debug.Log("no Animator:"+name);
            return null;
        }
        // Returns the first clip of the controller with that exact name, or null when none
        // matches.
        AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;
        foreach(AnimationClip anim in clips){
            if(anim.name == name){
                return anim;
            }
        }
        return null;
    }
    /// <summary>
    /// Adds an end-of-clip event calling AnimationEventFunction on every call.
    /// </summary>
    private void setAnimationEvent(GameObjectExt go, AnimationClip clip){
        animEvent = new AnimationEvent();
        animEvent.time = clip.length;
        animEvent.functionName = "AnimationEventFunction";
        clip.AddEvent(animEvent);
    }
    /// <summary>
    /// Changes only the first clip with a matching name and logs when none matches.
    /// </summary>
    public void SetAnimationWrapMode(string name,WrapMode mode){
        if(animator == null){
            Debug.Log("no Animator");
            return;
        }
        RuntimeAnimatorController runtimeAnimatorController = animator.runtimeAnimatorController;
        for(int i=0;i<runtimeAnimatorController.animationClips.Length;i++){
            if(runtimeAnimatorController.animationClips[i].name == name){
                runtimeAnimatorController.animationClips[i].wrapMode = mode;
                return;
            }
        }
        Debug.Log("no Animation clip:"+name);
    }

    //指定アニメーションスタート
    public void StartAnimation(string name, bool loop){
        Animation anim = master.GetComponent<Animation>();
        if(anim == null){
            return;
        }
        AnimationClip clip = anim.GetClip(name);
        if(clip == null){
            Debug.Log("StartAnimation no clip:"+name);
            return;
        }
        // The event goes on the named clip, at its end, and only once: a later start of the same
        // clip finds it there.
        animEvent = new AnimationEvent();
        animEvent.time = clip.length;
        // Unity calls a method with this name on the object's components;
        // MonoBehaviourExt.AnimationEventFunction forwards it to OnAnimationEvent.
        animEvent.functionName = "AnimationEventFunction";
        animEvent.intParameter = 0;
        if(!System.Array.Exists(clip.events, e => e.functionName == animEvent.functionName)){
            clip.AddEvent(animEvent);
        }
        // A one-shot start forces speed back to 1, which undoes the reversed speed that
        // ResetAnimation sets on a clip that is still playing.
        if(loop){
            clip.wrapMode = WrapMode.Loop;
        }else{
            clip.wrapMode = WrapMode.Once;
            anim[name].speed = 1;
        }
        anim.Play(name);
    }
    /// <summary>
    /// An empty hook that subclasses can override to react to the end-of-clip event added by
    /// StartAnimation.
    /// </summary>
    public virtual void OnAnimationEvent(){
    }
    //指定アニメーションリセット
    public void ResetAnimation(string name){
        Animation anim = master.GetComponent<Animation>();
        if(anim == null){
            return;
        }
        AnimationClip clip = anim.GetClip(name);
        if(clip == null){
            return;
        }
        // A looping clip is stopped outright. A clip that is still playing is set to run backward,
        // and then its time is rewound to 0.
        if(clip.wrapMode == WrapMode.Loop){
            anim.Stop();
        }
        if(anim.isPlaying){
            anim[name].speed = -1;
        }
        anim[name].time = 0;
    }
    public GameObject FindChildGameObject(string name){
        // Finds a child by name below this transform; when nothing matches, reading gameObject on
        // the null result throws.
        return transform.FindChild(name).gameObject;
    }
    public void SetActive(bool flag){
        master.SetActive(flag);
    }
    public bool isActive(){
        if(master == null){
            return false;
        }
        return master.activeSelf;
    }
    /*
     * taskExcutor
     */
    public void TaskInit(string name = null){
        // Replaces any earlier executor. Until this runs, TaskUpdate and TaskClear do nothing.
        mTaskExcutor = new TaskExecutor(name);
    }
    public void TaskUpdate(bool fixedupdate){
        if(mTaskExcutor != null){
            // The caller chooses whether this pass runs the frame-update tasks or the fixed-update
            // tasks.
            mTaskExcutor.Excute(fixedupdate);
        }
    }
    public void TaskClear(){
        if(mTaskExcutor != null){
            mTaskExcutor.Clear();
        }
    }
    /*
     * 表示色を設定する
     */
    public void SetColor(Color color){
        // Both renderers are written when both exist. Renderer.material gives this renderer its
        // own material instance.
        if(mSpriteRenderer != null){
            mSpriteRenderer.color = color;
        }
        if(mRenderer != null){
            mRenderer.material.color = color;
        }
    }
    public Color GetColor(){
        // The sprite colour is preferred. The material colour is used only when the material has a
        // _Color property; otherwise this logs and returns black.
        if(mSpriteRenderer != null){
            return mSpriteRenderer.color;
        }
        if(mRenderer != null){
            Material mat = mRenderer.material;
            if(mat.HasProperty("_Color")){
                return mat.color;
            }
        }
        Debug.Log("no renderer..");
        return Color.black;
    }
    /*
     * 表示色を目的の色に変化
     */
    public bool LinearColorTo(ref Color target,float speed){
        Color curColor = GetColor();
        // The current colour is stepped toward the target by Util and written back whether or not
        // the target was reached; the result is Util's result.
        if(Util.LinearColor(ref target,ref curColor,speed)){
            SetColor(curColor);
            return true;
        }
        SetColor(curColor);
        return false;
    }
    public bool EasingColorTo(ref Color target,float speed){
        Color curColor = GetColor();
        // Works like LinearColorTo but with Util's easing step.
        if(Util.EasingColor(ref target ,ref curColor, speed)){
            SetColor(curColor);
            return true;
        }
        SetColor(curColor);
        return false;
    }
    /// <summary>
    /// Empty touch handlers.
    /// </summary>
    public void OnTouched(TouchInfo info){
    }
    public void OnMoved(TouchInfo info){
    }
}
