/*
 * Drives the main game scene as a chain of per-frame tasks on TaskExcutor, where each round task
 * returns true to run again next frame and false once it has queued the next one. A round runs
 * taskStart, taskWaitInput, taskBustup, taskViewSkill, taskCameraZoomOut, taskWaitForRolling, a
 * 60-frame delay, taskCameraZoomIn, an optional movie or achievement screen, taskWaitViewResult
 * and taskWaitForeAD, which queues taskStart again. Shared fields such as countMax, chargePower,
 * mRareItem and the saved camera values carry state from one task to the next. Menu buttons pause
 * the tasks and enemies through SetPause and resume them from their return handlers.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Main : SingletonMonoBehaviour<Main>
{

    [SerializeField] GameObject mSpawnpoint1;
    [SerializeField] GameObject mSpawnpoint2;
    [SerializeField] BustUp mBustup;
    [SerializeField] MainChar mMainchar;
    [SerializeField] CutIn mCutIn;
    [SerializeField] GameObject mLife;
    [SerializeField] Navigator mNavi;
    [SerializeField] GameObject buttonList;
    [SerializeField] GameObject naviTextBG;
    [SerializeField] Effect_GoGoGo effectGogogo;
    [SerializeField] WaringEffect waringEffect;
    [SerializeField] Image lifeAddMovie;
    [SerializeField] Button lifeAddMovieButton;
    [SerializeField] Sprite[] lifeAddMovieImage;

    GameObjectExt mSkillLayer;
    public RankingUtility mRanking;

    /// <summary>
    /// Live enemies in spawn order; Update removes dead ones each frame, and the round tasks walk
    /// this list for force, charge, rolling and rare-item checks.
    /// </summary>
    private ArrayList mEnemyList = new ArrayList();
    /// <summary>
    /// Daily limit of life-refill movies; movieCnt is the remaining count, saved in PlayerPrefs
    /// under MovieCnt and used as an index into lifeAddMovieImage, so that array needs movieCntMax
    /// + 1 sprites (indices 0 to 3).
    /// </summary>
    private const int movieCntMax = 3;
    private int movieCnt;

    public SaveData mUserData = SaveData.Instance;
    /// <summary>
    /// Prefab names under Enemys/; the last entry is kept for the rare enemy, which GenerateEnemy
    /// never picks.
    /// </summary>
    private string[] Enemies = { "Enemy01", "Enemy02", "Enemy03", "Enemy04", "Enemy10" };

    /// <summary>
    /// Frame gap between spawn waves in taskStart, drawn with the integer Random.Range, so the
    /// maximum itself is never drawn.
    /// </summary>
    [SerializeField] private int enemyGenerateTimeMin;
    [SerializeField] private int enemyGenerateTimeMax;
    [SerializeField] private int reraEnemyGenerateTimePercent;    // プレイ回数何回に 1 と言うように、パーセントで指定。

    public int AchievementPercent;

    /// <summary>
    /// Frame count at which the next spawn wave is due; reset to 0 in taskStart and carried on into
    /// taskWaitInput, whose own frame counter starts again at 0.
    /// </summary>
    private int countMax;
    private int currentScore;

    [SerializeField] ChargeEffect mChargeEffect;
    /// <summary>
    /// Last life value seen by taskWaitInput; -1 forces a pose refresh on that task's first frame,
    /// because life never goes below 0.
    /// </summary>
    private int prevLife;
    private bool isAttack;

    private bool inCharge;
    /// <summary>
    /// Charge taken from the bust-up and kept for the result screen; a value of 0 also lets the
    /// result task go on without waiting for that screen.
    /// </summary>
    private int chargePower;

    /// <summary>
    /// First positive rare item found among the enemies, otherwise the last value read (0 for an
    /// empty list); it chooses between the movie, achievement or plain result path.
    /// </summary>
    private int mRareItem;

    /// <summary>
    /// Zoom-out target orthographic size, zoom speed in units per second, and shake radius in world
    /// units.
    /// </summary>
    private const float zoom = 18f;
    private const float smoothSpeed = 4f;
    private const float shakeAmount = 2f; // 揺れ幅を調整（カメラの揺れ方が変なら、0.01fに調整してみよう）

    private float defaultOrthographicSize;

    private GameObjectExt cameraObject;
    private Vector3 cameraStartPos;

    [SerializeField] GameObject effectDogoon;
    [SerializeField] RectTransform canvas;

    /// <summary>
    /// Enemies credited through AddScore during a round; cleared in taskStart.
    /// </summary>
    private ArrayList destroiedEnemy = new ArrayList();

    private ScreenAchievement mScreenAchievement;

    private ScreenMovie mScreenMovie;
    [SerializeField] GameObject mScreenMoviePrefab;

    private ScreenResult mScreenResult;
    private GameObjectExt mScreenItem;
    private bool isWaitingLeaderboard;
    private int leaderboardWaitCount;
    private GameObjectExt mScreenHelp;
    private GameObjectExt mScreenOption;

    private ScreenMovie2 mScreenMovie2;
    [SerializeField] GameObject mScreenMovie2Prefab;
    private bool isMainScene = true;

    private void Awake()
    {
        // With no SoundManager the scene was opened directly, so the boot scene is loaded instead.
        // Returning here skips the analytics call, which would otherwise run against a missing
        // setup, and the disabled component skips Start and Update until the load.
        if (SoundManager.Instance == null) {
            SceneManager.LoadScene ("TORTELIO");
            enabled = false;
            return;
        }
        GoogleAnalyticsAgent.Instance.LogScreen (GoogleAnalyticsAgent.LogScreenType.Main);
    }

    void Start()
    {
        SoundManager.Instance.BGMChange (SoundManager.BGMID.Main);
        // A nonzero NewGameFlg means this is not the first launch, so the boot interstitial is
        // queued; on first launch Update sets the flag only after this check has run.
        if (PlayerPrefs.GetInt("NewGameFlg") != 0)
        {
            TaskExcutor.AddTask(taskWaitForeADBoot);
        }

        // GameObject.Find needs an active object named SkillLayer in the scene; it stays hidden
        // until the skill cut-in.
        mSkillLayer = new GameObjectExt(GameObject.Find("SkillLayer").gameObject);
        mSkillLayer.SetActive(false);

        

        TaskExcutor.AddTask(taskStart);

        // The rare flag is static, so it is cleared here; otherwise a value left from an earlier
        // scene load would block rare rolls.
        Enemy.isReraCharActive = false;

        lifeAddMovieButton.onClick.AddListener(onClickToLifeMovie);
    }

    /// <summary>
    /// Turns animation on or off for every enemy in the list.
    /// </summary>
    private void SetEnemyActive(bool flag)
    {
        mEnemyList.ForEach((object item) =>
        {
            Enemy _enemy = (Enemy)item;
            _enemy.AnimationEnable(flag);
        });
    }

    /// <summary>
    /// Static, so the first-frame setup below runs once per app session, not once per scene load.
    /// </summary>
    private static bool isFirstFrame = true;
    void Update()
    {
        base.Update();

        if (isFirstFrame) 
        {
            
            // First launch: opens help, sets the flag, grants the starting items listed in the
            // item CSV, then saves so the grant is not repeated.
            if (PlayerPrefs.GetInt("NewGameFlg") == 0)
            {
                onClickToHelpMain();
                PlayerPrefs.SetInt("NewGameFlg", 1);
                var csv = new CsvLoader("item");
                for(int i = 0;i < csv.Count(); i++)
                {
                    var id = csv.GetData<int>(i, "id");
                    var cnt = csv.GetData<int>(i, "cnt");
                    Item.ItemUtility.AddItem(id, cnt);
                }

                SaveData.Instance.Save();
            }

            // The date key is zero padded (yyyyMMdd), so two different days never share a key.
            var today = System.DateTime.Now.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
            // A new day restores the full movie count; on the same day the stored remaining count
            // is reloaded.
            if (PlayerPrefs.GetString("Today") != today)
            {
                 // 日付更新
                 PlayerPrefs.SetInt("MovieCnt", movieCntMax);
                 PlayerPrefs.SetString("Today", today);
                 movieCnt = movieCntMax;
                 Debug.Log("日付更新");
            }else{
                 movieCnt = PlayerPrefs.GetInt("MovieCnt");
            }
            // Picks the button sprite for the remaining count, 0 to movieCntMax.
            lifeAddMovie.sprite = lifeAddMovieImage[movieCnt];


            isFirstFrame = false;
            mRanking = RankingUtility.Instance;
        }

        // Destroys dead enemies and drops them from the list; returning true keeps an enemy in the
        // list.
        mEnemyList.RemoveForEach((object item) =>
                                 {
                                     Enemy _enemy = (Enemy)item;
                                     if (_enemy.isDead())
                                     {
                                         _enemy.Destory();
                                         return false;
                                     }
                                     return true;
                                 });
        // Set by onClickToRankingMain; the leaderboard state is polled here each frame while the
        // game is paused.
        if (isWaitingLeaderboard == true)
        {
            processLeaderBoard();
        }
    }

    /// <summary>
    /// Uses up one refill movie, saves the new count and updates the button; onClickToLifeMovie
    /// only opens the movie while movieCnt is above 0.
    /// </summary>
    public void LifeMovieEnd(){
        movieCnt --;
        PlayerPrefs.SetInt("MovieCnt", movieCnt);
        lifeAddMovie.sprite = lifeAddMovieImage[movieCnt];
    }

    /// <summary>
    /// Instantiates Enemys/&lt;prefabName&gt; and sets its spawn point and name; the caller adds it
    /// to mEnemyList.
    /// </summary>
    private Enemy createEnemy(GameObject spawnpoint, string prefabName)
    {
        var gameObj = Util.CreateInstance("Enemys/" + prefabName);
        var newEnemy = gameObj.master.GetComponent<Enemy>();
        newEnemy.SetSpawnPoint(spawnpoint);
        newEnemy.SetName(prefabName);
        return newEnemy;
    }

    void GenerateEnemy()
    {
        var spawnpoints = new GameObject[]{
            mSpawnpoint1,
            mSpawnpoint2,
        };

        // ペンギン全体の出現速度を調整
        for (int j = 0; j < 2; j++)
        {
            // Random.Range with int arguments excludes the maximum, so with five names this picks
            // index 0 to 3 and leaves Enemy10 to GenerateRaraEnemy. Each wave spawns two enemies,
            // each at a random one of the two spawn points.
            var prefabName = Enemies[UnityEngine.Random.Range(0, Enemies.Length-1)];
            var newEnemy = createEnemy(spawnpoints[UnityEngine.Random.Range(0, spawnpoints.Length)], prefabName);

            mEnemyList.Add(newEnemy);
        }
    }

    /// <summary>
    /// Spawns the last Enemies entry at a random spawn point and tracks it like any other enemy.
    /// </summary>
    public void GenerateRaraEnemy()
    {
        var spawnpoints = new GameObject[]{
            mSpawnpoint1,
            mSpawnpoint2,
        };

        var newEnemy = createEnemy(spawnpoints[UnityEngine.Random.Range(0, spawnpoints.Length)], Enemies[Enemies.Length - 1]);
        mEnemyList.Add(newEnemy);
    }

    /// <summary>
    /// On its first frame it resets score, spawn schedule and credited enemies, shows the main UI
    /// and sets the character pose from remaining life. It hands off to taskWaitInput once the
    /// character reports playing, spawning waves on schedule until then.
    /// </summary>
    bool taskStart(TaskParam param)
    {

        if (param.mProceedCount == 0)
        {
            SoundManager.Instance.BGMChange( SoundManager.BGMID.Main);
            countMax = 0;
            currentScore = 0;
            destroiedEnemy.Clear();
            MainUISetActive(true);

            var currentLife = mUserData.playerData.GetValue("life", 0);
            if (currentLife > 0)
            {
                mMainchar.SwicthAnimation(1);
                mMainchar.StartEffect();
            }
            else
            {
                mMainchar.SwicthAnimation(0);
                mMainchar.StopEffect();
            }

        }

        if (mMainchar.isPlay())
        {
            TaskExcutor.AddTask(taskWaitInput);
            return false;
        }

        if (param.mProceedCount >= countMax)
        {
            GenerateEnemy();
            // Example: with min 60 and max 180, the next wave comes 60 to 179 frames later.
            countMax += UnityEngine.Random.Range(enemyGenerateTimeMin, enemyGenerateTimeMax);
        }

        return true;
    }

    /// <summary>
    /// Adds life, capped at maxlife, and stores it; returns false when the stored value did not
    /// change. Example: maxlife 5 and life 4, adding 3 stores 5 and returns true; with life already
    /// at 5 it stores 5 and returns false.
    /// </summary>
    public bool addPlayerLife(int life)
    {
        var MaxLife = mUserData.playerData.GetValue("maxlife", 0);
        var CurrentLife = mUserData.playerData.GetValue("life", 0);
        var beforeLife = CurrentLife;

        CurrentLife += life;
        bool result = true;
        if (CurrentLife > MaxLife)
        {
            CurrentLife = MaxLife;
        }

        if (CurrentLife == beforeLife) {
            result = false;
        }

        mUserData.playerData.Add("life", CurrentLife);
        return result;
    }

    /// <summary>
    /// Spends one life and never goes below 0.
    /// </summary>
    private void delPlayerLife()
    {
        var currentLife = mUserData.playerData.GetValue("life", 0);
        if (currentLife > 0)
        {
            mUserData.playerData.Add("life", currentLife - 1);
        }
    }

    /// <summary>
    /// Adds to the round score and records the enemy; taskStart resets both.
    /// </summary>
    public void AddScore(Enemy enemy, int score)
    {
        currentScore += score;
        destroiedEnemy.Add(enemy);
    }

    public void saveClear()
    {
        mUserData.Init();
        mUserData.Save();
    }
    private void _callbackVideo(bool arg0, string arg1)
    {
        Debug.Log("callbackVideo arg0:" + arg0);
        Debug.Log("callbackVideo arg1:" + arg1);
    }

    private void MainUISetActive(bool value)
    {
        mLife.SetActive(value);
        mNavi.gameObject.SetActive(value);
        naviTextBG.SetActive(value);
        buttonList.SetActive(value);
    }

    /// <summary>
    /// flag true pauses this object's tasks and hides enemy animation, the charge effect and the
    /// warning effect; false restores them. The flag is flipped after TaskPause because the later
    /// calls take an active state.
    /// </summary>
    void SetPause(bool flag)
    {
        TaskPause(flag);
        flag = !flag;
        SetEnemyActive(flag);
        if (mChargeEffect != null)
        {
            mChargeEffect.SetActive(flag);
        }
        waringEffect.gameObject.SetActive(flag);
    }

    /// <summary>
    /// Waits 60 frames (about one second at the 60 fps set in MainCamera) before showing the boot
    /// interstitial, then from frame 71 ends once the ad reports over.
    /// </summary>
    private bool taskWaitForeADBoot(TaskParam param){
        if(param.mProceedCount == 60){
            Debug.Log("showBootInterstitial");
            AdfurikunController.Instance.ShowAdfurikunIntersAd(AdfurikunController.FrequencyType.Boot);
            return true;
        }
        if(param.mProceedCount > 70){
            if(AdfurikunController.Instance.IsOverAdInters()){
                Debug.Log("bootInterstitialIsOver");
                return false;
            }
        }
        Debug.Log("taskWaitForeADBoot");
        return true;
    }

    /// <summary>
    /// Idle phase: keeps the character pose in step with life, spawns waves, rolls for the rare
    /// enemy and starts the skill when a player with life touches the field.
    /// </summary>
    private bool taskWaitInput(TaskParam param)
    {
        var currentLife = mUserData.playerData.GetValue("life", 0);
        if (param.mProceedCount == 0)
        {
            prevLife = -1;
            isAttack = false;
        }

        if (prevLife != currentLife)
        {
            prevLife = currentLife;
            if (currentLife > 0)
            {
                mMainchar.SwicthAnimation(1);
                mMainchar.StartEffect();
            }
            else
            {
                mMainchar.SwicthAnimation(0);
                mMainchar.StopEffect();
            }
        }

        // Only with life left does a touch on a PlayGround, Charge or Enemy object start the
        // skill; it spends one life, hides the main UI and resets the warning effect before
        // queuing taskBustup.
        if (currentLife > 0)
        {
            TouchInfo touch = Util.GetTouch();
            switch (touch)
            {
                case TouchInfo.Began:
                    Vector3 touchPosition = Util.GetTouchPosition();
                    var gameobject = Util.GetTouchGameObject(GameObjectExt.GetMainCamera(), touchPosition);
                    if (gameobject != null)
                    {
                        if (gameobject.tag == "PlayGround" || gameobject.tag == "Charge" || gameobject.tag == "Enemy")
                        {
                            GoogleAnalyticsAgent.Instance.LogPlay ();

                            delPlayerLife();
                            mMainchar.StopEffect();
                            MainUISetActive(false);
                            waringEffect.Reset();
                            effectGogogo.SetActive2(false);
                            SoundManager.Instance.BGMChange( SoundManager.BGMID.Skill);
                            TaskExcutor.AddTask(taskBustup);
                            mMainchar.ChageAnimation(1); 

                            return false;
                        }
                    }
                    break;
            }
        }

        // Later waves come 60 to 179 frames apart, a fixed range, unlike the serialized range used
        // in taskStart.
        if (param.mProceedCount >= countMax)
        {
            GenerateEnemy();
            countMax += UnityEngine.Random.Range(60, 180);
        }
        // Gives a 1 in reraEnemyGenerateTimePercent × 60 chance per frame. Example: 10 gives
        // Range(0, 600), so 1 in 600, about once every 10 seconds at 60 fps.
        var num = UnityEngine.Random.Range(0, reraEnemyGenerateTimePercent * 60);

        if (Enemy.isReraCharActive == false)     // 現在、レアキャラ以外は画面にいないときのみ。
        {
            if (num == 0)
            {
                Debug.Log("レア！！！！！！！！！！！");
                waringEffect.OnStart();
                // While this flag stays set, no further rare rolls are made.
                Enemy.isReraCharActive = true;
            }

        }
        return true;
    }

    /// <summary>
    /// Freezes enemy animation and plays the bust-up; when it ends, it switches the character to
    /// its skill pose, shows the skill layer and moves on to taskViewSkill.
    /// </summary>
    private bool taskBustup(TaskParam param)
    {
        if (param.mProceedCount == 0)
        {
            SetEnemyActive(false);
            mBustup.doStart();

            SoundManager.Instance.SEStart( SoundManager.SEID.voice04);
        }

        if (mBustup.isOver())
        {
            mMainchar.ChageAnimation(2);
            mMainchar.SwicthAnimation(2);
            mMainchar.ClearEffect();
            mSkillLayer.SetActive(true);
            TaskClear();
            TaskExcutor.AddTask(taskViewSkill);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Starts the cut-in and, with positive charge, pushes every enemy by chargePower and records
    /// whether any is in charge range; when the cut-in ends it resumes enemy animation and starts
    /// the zoom-out.
    /// </summary>
    private bool taskViewSkill(TaskParam param)
    {

        if (param.mProceedCount == 0)
        {
            mCutIn.StartCutIn();
            inCharge = false;
            chargePower = mBustup.ChargePower;
            if (chargePower > 0)
            {
                mEnemyList.ForEach((object item) =>
                {
                    var _enemy = (Enemy)item;
                    _enemy.addForce(chargePower);
                });

                inCharge = isEnemyInSKillCharge();
            }

            SoundManager.Instance.SEStart( SoundManager.SEID.Impact);

        }

        if (mCutIn.isTaskEnd() == true)
        {
            SetEnemyActive(true);
            TaskExcutor.AddTask(taskCameraZoomOut);
            return false;
        }

        return true;
    }

    /// <summary>
    /// As the callers read it, ForEachCondition stops and yields false once a callback returns
    /// false, so the negated result is true as soon as one enemy reports isInCharge.
    /// </summary>
    private bool isEnemyInSKillCharge()
    {
        bool result = mEnemyList.ForEachCondition((object item) =>
        {
            var _enemy = (Enemy)item;
            if (_enemy.isInCharge() == true)
            {
                return false;
            }
            return true;
        });
        return !result;
    }

    /// <summary>
    /// Frame 0 saves the camera size and position and reads the rare item. Frames 0 to 30 shake the
    /// camera by a random offset within shakeAmount, frame 31 puts it back and hides the impact
    /// effects, and after that Y follows (size − 11) / 2, for example 3.5 at size 18.
    /// </summary>
    private bool taskCameraZoomOut(TaskParam param)
    {
                                 
        Camera camera = GameObjectExt.mMainCamera.getCamera ();

        if (param.mProceedCount == 0)
        {
            defaultOrthographicSize = camera.orthographicSize;
            cameraObject = new GameObjectExt( camera.gameObject);
            cameraStartPos = cameraObject.transform.localPosition;

            mRareItem = 0;
            mEnemyList.ForEachCondition ((object item) => {
                var _enemy = (Enemy)item;
                mRareItem = _enemy.GetRareItem();
                if( mRareItem > 0) {
                    return false;
                }
                return true;  
            });

            mCutIn.StartFadeOut();
            effectDogoon.SetActive(true);
            
        }

        // Ends only after frame 120 and once size reaches 18; at 4 units per second, a start size
        // of 11 needs about 1.75 seconds (about 105 frames), so in that case the frame limit
        // decides.
        if (camera.orthographicSize >= zoom && param.mProceedCount > 120)
        {
            camera.orthographicSize = zoom;
            TaskExcutor.AddTask(taskWaitForRolling);           
            return false;
        }

        if (param.mProceedCount > 31)
        {
            cameraObject.transformExt.SetPositionY ((camera.orthographicSize - 11) / 2);
        }
        else if (param.mProceedCount > 30)
        {
            camera.transform.localPosition = cameraStartPos;
            effectDogoon.SetActive(false);
            mSkillLayer.SetActive(false);
            mCutIn.Reset();
        }
        else {
            Vector3 v3 = UnityEngine.Random.insideUnitCircle * shakeAmount;
            cameraObject.transformExt.SetPositionX (v3.x);
            cameraObject.transformExt.SetPositionY (v3.y);
        }
        
        camera.orthographicSize = Mathf.MoveTowards(camera.orthographicSize, zoom, smoothSpeed * Time.deltaTime);        
        // The canvas scales with the camera size: 1242 × 2208 at size 11 and about 2030 × 3050 at
        // size 18.
        canvas.sizeDelta = new Vector2(1242 + 112.5715f * (camera.orthographicSize - 11), 2208 + 120.28572f * (camera.orthographicSize - 11));
        
        return true;
    }

    /// <summary>
    /// Waits until no enemy is rolling, then queues a 60-frame pause that leads to
    /// taskCameraZoomIn.
    /// </summary>
    private bool taskWaitForRolling(TaskParam param)
    {
        bool result = mEnemyList.ForEachCondition((object item) =>
        {
            var _enemy = (Enemy)item;
            if (_enemy.isRolling())
            {
                return false;
            }
            return true;
        });

        if (result == true)
        {
            TaskExcutor.AddTask( (TaskParam tparam) => 
            {
                if(tparam.mProceedCount >= 60)
                {
                    TaskExcutor.AddTask(taskCameraZoomIn);
                    return false;
                }
                return true;
            }
                               );             
            return false;
        }
        return true;
    }

    /// <summary>
    /// Shrinks the camera back to the size saved in taskCameraZoomOut at the same speed, with Y and
    /// the canvas following the same formulas as the zoom-out.
    /// </summary>
    private bool taskCameraZoomIn(TaskParam param)
    {

        Camera camera = Camera.main;

        // When the zoom ends, the rare item is read again from the surviving enemies.
        // Enemy.movieItem leads to the movie screen, any other positive value to the achievement
        // screen, and 0 straight to the result.
        if (camera.orthographicSize <= defaultOrthographicSize)
        {
            camera.orthographicSize = defaultOrthographicSize;
            cameraObject.transformExt.SetPositionY (0);
            SoundManager.Instance.BGMChange( SoundManager.BGMID.Result);
            mEnemyList.ForEachCondition ((object item) => {
                var _enemy = (Enemy)item;
                mRareItem = _enemy.GetRareItem();
                if( mRareItem > 0) {
                    return false;
                }
                return true;  
            });
            if ( mRareItem > 0 ) {
                if (mRareItem == Enemy.movieItem) {
                    TaskExcutor.AddTask(taskWaitViewMovie);
                } else {
                    TaskExcutor.AddTask(taskWaitViewAchievement);
                }
            }else {
                TaskExcutor.AddTask(taskWaitViewResult);
            }            
            return false;
        }
        camera.orthographicSize = Mathf.MoveTowards(camera.orthographicSize, defaultOrthographicSize, smoothSpeed * Time.deltaTime);

        cameraObject.transformExt.SetPositionY ((camera.orthographicSize - 11) / 2);
        
        canvas.sizeDelta = new Vector2(1242 + 112.5715f * (camera.orthographicSize - 11), 2208 + 120.28572f * (camera.orthographicSize - 11));

        return true;
    }

    /// <summary>
    /// Shows the achievement screen for mRareItem with a sound, and moves on to the result when
    /// that screen reports over.
    /// </summary>
    private bool taskWaitViewAchievement(TaskParam param)
    {

        if (param.mProceedCount == 0)
        {
            SoundManager.Instance.SEStart( SoundManager.SEID.Special_Get);
            mScreenAchievement = Util.CreateInstance("Screen/ResultAchievement" ).master.GetComponent<ScreenAchievement>();
            mScreenAchievement.SetAchievement( mRareItem);
        }

        if (mScreenAchievement.isOver())
        {
            TaskExcutor.AddTask(taskWaitViewResult);
            mScreenAchievement.Destory();
            return false;
        }

        return true;
    }


    /// <summary>
    /// Instantiates the movie screen prefab and moves on to the result when it reports over.
    /// </summary>
    private bool taskWaitViewMovie(TaskParam param){
        if (param.mProceedCount == 0) {
            mScreenMovie = Instantiate(mScreenMoviePrefab).GetComponent<ScreenMovie>();
            
        }

        if( mScreenMovie.IsOver()) {
            TaskExcutor.AddTask(taskWaitViewResult);
            mScreenMovie.Destory();
            return false;
        }

        return true;
    }

    /// <summary>
    /// Shows score, enemy list and charge power; with chargePower 0 it moves on in the first frame
    /// without waiting for the screen.
    /// </summary>
    private bool taskWaitViewResult(TaskParam param)
    {

        if (param.mProceedCount == 0)
        {
            SoundManager.Instance.SEStart( SoundManager.SEID.Result2);
            mScreenResult = Util.CreateInstance("Screen/ScreenResult").master.GetComponent<ScreenResult>();
            mScreenResult.SetScore(currentScore);
            mScreenResult.SetDestoryEnemys(mEnemyList);
            mScreenResult.ShowSkillResult(chargePower);
        }

        if (chargePower == 0 || mScreenResult.isOver())
        {
            TaskExcutor.AddTask(taskWaitForeAD);
            
            return false;
        }

        return true;
    }

    /// <summary>
    /// Shows the return-to-main interstitial; when it ends, clears the result screens, resets the
    /// character and navigator, and queues taskStart. The navigator is hidden here and shown again
    /// by MainUISetActive in taskStart.
    /// </summary>
    private bool taskWaitForeAD(TaskParam param){
        if (param.mProceedCount == 0)
        {
            AdfurikunController.Instance.ShowAdfurikunIntersAd(AdfurikunController.FrequencyType.ReturnResultToMain);
        }
        if (AdfurikunController.Instance.IsOverAdInters())
        {
            mScreenResult.Destory();
            if (mScreenAchievement != null) {
                mScreenAchievement.Destory();
                mScreenAchievement = null;
            }
            TaskExcutor.AddTask(taskStart);
            mNavi.ResetPos();
            mNavi.gameObject.SetActive(false);
            effectGogogo.SetActive2(true);
            mMainchar.ChageAnimation(0);
            GoogleAnalyticsAgent.Instance.LogScreen (GoogleAnalyticsAgent.LogScreenType.Main);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each menu button pauses the game, marks the scene as covered and opens its screen; the
    /// matching return handler unpauses, restores the main BGM and logs the main screen.
    /// </summary>
    public void onClickToAchievementMain(){
        SoundManager.Instance.SEStart( SoundManager.SEID.Push1);
        SetPause(true);
        isMainScene = false;
        mScreenItem = Util.CreateInstance("Screen/ScreenAchievement");
    }

    public void onClickReturnGameFromAchievementMain()
    {
        SetPause(false);
        isMainScene = true;
        GoogleAnalyticsAgent.Instance.LogScreen(GoogleAnalyticsAgent.LogScreenType.Main);
        SoundManager.Instance.BGMChange( SoundManager.BGMID.Main);
    }

    public void onClickToItemMain(){
        SoundManager.Instance.SEStart( SoundManager.SEID.Push1);
        SetPause(true);
        isMainScene = false;
        mScreenItem = Util.CreateInstance("Screen/ScreenItem");
    }
    public void onClickReturnGameFromItemMain()
    {
        SetPause(false);
        isMainScene = true;
        GoogleAnalyticsAgent.Instance.LogScreen (GoogleAnalyticsAgent.LogScreenType.Main);
        SoundManager.Instance.BGMChange( SoundManager.BGMID.Main);
    }

    /// <summary>
    /// Initializes the ranking helper when it has no leaderboard yet, then pauses and leaves the
    /// login wait to processLeaderBoard.
    /// </summary>
    public void onClickToRankingMain()
    {
        SoundManager.Instance.SEStart( SoundManager.SEID.Push1);
        if (mRanking != null && mRanking.isLeaderboardNULL())
        {
            mRanking.Init();
        }

        if (mRanking == null)
        {
            Debug.Log("mRanking null");
            return;
        }
        // Update polls processLeaderBoard until the login settles. NONE keeps the game paused and
        // waiting for up to 300 frames.
        isWaitingLeaderboard = true;
        leaderboardWaitCount = 0;
        SetPause(true);
    }

    /// <summary>
    /// Every state except a pending NONE unpauses and stops polling, and OK also opens the
    /// leaderboard. Example: NONE on 301 consecutive polls gives up.
    /// </summary>
    private void processLeaderBoard() {
        if (mRanking == null)
        {
            return;
        }
        switch (mRanking.getState())
        {
            case RankingLoginState.NONE:         // ラインキングにログインしていない、失敗した。
                if (++leaderboardWaitCount > 300)
                {
                    SetPause(false);
                    isWaitingLeaderboard = false;
                }
                break;
            case RankingLoginState.OK:           // ラインキングにログインした。
                mRanking.ShowLeaderboard();
                GoogleAnalyticsAgent.Instance.LogScreen (GoogleAnalyticsAgent.LogScreenType.Ranking);
                SetPause(false);
                isWaitingLeaderboard = false;
                break;
            case RankingLoginState.ERROR:        // ラインキングにログインしたが、バックグラウンドでアクティブになった。
                SetPause(false);
                isWaitingLeaderboard = false;
                break;
        }
    }
    /// <summary>
    /// Task form of the same login wait: ends after 300 frames, on ERROR, or after opening the
    /// leaderboard on OK.
    /// </summary>
    bool taskLeaderboard(TaskParam param)
    {
        if (mRanking == null)
        {
            Debug.Log("mRanking == null");
            return false;
        }
        if (param.mProceedCount > 300)
        {
            Debug.Log("param.mProceedCount > 300");
            return false;
        }
        if (mRanking.GetLoginSuccess() == RankingLoginState.ERROR)
        {
            Debug.Log("RankingLoginState.ERROR");
            return false;
        }

        if(mRanking.GetLoginSuccess() == RankingLoginState.OK)
        {
            Debug.Log("Ranking Login OK");
            mRanking.ShowLeaderboard();
            GoogleAnalyticsAgent.Instance.LogScreen (GoogleAnalyticsAgent.LogScreenType.Ranking);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Also opened automatically on first launch from Update.
    /// </summary>
    public void onClickToHelpMain(){
        SoundManager.Instance.SEStart( SoundManager.SEID.voice02);
        SetPause(true);
        isMainScene = false;
        mScreenHelp = Util.CreateInstance("Screen/ScreenHelp");
    }
    public void onClickReturnGameFromHelpMain()
    {
        SetPause(false);
        isMainScene = true;
        GoogleAnalyticsAgent.Instance.LogScreen (GoogleAnalyticsAgent.LogScreenType.Main);
        SoundManager.Instance.BGMChange( SoundManager.BGMID.Main);
    }

    public void onClickToOptionMain(){
        SoundManager.Instance.SEStart( SoundManager.SEID.Push1);
        SetPause(true);
        isMainScene = false;
        mScreenOption = Util.CreateInstance("Screen/ScreenOption");
    }
    public void onClickReturnGameFromOptionMain()
    {
        SetPause(false);
        isMainScene = true;
        GoogleAnalyticsAgent.Instance.LogScreen (GoogleAnalyticsAgent.LogScreenType.Main);
        SoundManager.Instance.BGMChange( SoundManager.BGMID.Main);
    }

    /// <summary>
    /// Ignored when no movies are left for today or another screen is open; otherwise pauses and
    /// opens the refill movie screen.
    /// </summary>
    public void onClickToLifeMovie(){
        if(movieCnt <= 0) return;
        if (!isMainScene) return;
        SoundManager.Instance.SEStart( SoundManager.SEID.Push1);
        SetPause(true);
        isMainScene = false;
        mScreenMovie2 = Instantiate(mScreenMovie2Prefab).GetComponent<ScreenMovie2>();
    }

    public void onClickReturnGameFromLifeMovie()
    {
        SetPause(false);
        isMainScene = true;
        GoogleAnalyticsAgent.Instance.LogScreen (GoogleAnalyticsAgent.LogScreenType.Main);
        SoundManager.Instance.BGMChange( SoundManager.BGMID.Main);
    }
}
