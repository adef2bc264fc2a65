/*
 * Base component that wraps its own GameObject in a GameObjectExt on Awake. It runs an
 * always-present TaskExecutor and, after ThreadInit, a TaskThread, calling them with false from
 * Update and true from FixedUpdate, so each task runs only in the loop its flag selects. It also
 * receives animation events for its GameObjectExt and defers scene loading to its own OnDestroy
 * through a static scene name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


/*
 *  特殊仕様MonoBehaviour拡張クラス
 */
public class MonoBehaviourExt : MonoBehaviour{
    public GameObjectExt gameObjectExt;
    protected TaskExecutor TaskExcutor = new TaskExecutor();
    protected TaskThread TaskThread = null;
    public static string loadscenename = null;

    //constructor
    protected void Awake () {
        gameObjectExt = new GameObjectExt(gameObject);
    }

    //片フレーム更新処理
    protected void Update () {
        if(TaskExcutor != null){
            TaskExcutor.Excute(false);
        }
        //スレッド実行
        if(TaskThread != null){
            TaskThread.Excute(false);
        }
    }

    //物理更新処理
    protected void FixedUpdate () {
        if(TaskExcutor != null){
            TaskExcutor.Excute(true);
        }
        if(TaskThread != null){
            TaskThread.Excute(true);
        }
    }

    //オブジェクトの破壊
    public void Destory(){
        gameObjectExt.Destory();
    }
    public void SetObject(GameObjectExt go){
        gameObjectExt = go;
    }

    /*
     * TaskExecuter
     * メソッド処理順実行
     */

    protected void TaskClear(){
        if(TaskExcutor != null){
            TaskExcutor.Clear();
        }
    }

    public bool isTaskEnd(){
        // This needs TaskExcutor to be non-null, unlike Update and TaskClear, which check it.
        if(TaskExcutor.isEnd()){
            return true;
        }
        return false;
    }

    public void TaskPause(bool flag){
        TaskExcutor.SetPause(flag);
    }

    public bool isTaskPause(){
        return TaskExcutor.IsPause();
    }

    /*
     * TaskThread
     * スレッド処理順実行
     */
    protected void ThreadInit(string name = null){
        Debug.Log(name);
        TaskThread = new TaskThread(name);
    }
    protected void ThreadClear(){
        if(TaskThread != null){
            TaskThread.Clear();
        }
    }

    public bool isThreadEnd(){
        // This needs ThreadInit to have run first, since TaskThread starts out null.
        if(TaskThread.isEnd()){
            return true;
        }
        return false;
    }

    /// <summary>
    /// This is the method named by the animation events that GameObjectExt adds.
    /// </summary>
    public void AnimationEventFunction(){
        gameObjectExt.OnAnimationEvent();
    }

    //ゲームオブジェクト削除次に別シーン読み込み
    public void LoadScene(string scenename){
        // Destroy removes only this component, at the end of the frame. Its OnDestroy then loads
        // the stored scene and clears the static name.
        loadscenename = scenename;
        GameObject.Destroy(this);
    }
    /// <summary>
    /// The scene name is static, so whichever MonoBehaviourExt is destroyed next while it is set
    /// does the load.
    /// </summary>
    private void OnDestroy(){
        if(loadscenename != null){
            Debug.Log("OnDestroy:"+loadscenename);
			SceneManager.LoadScene(loadscenename);
            loadscenename = null;
        }
    }
}
