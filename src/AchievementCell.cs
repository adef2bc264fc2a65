/*
 * Drives a stamp-style achievement screen. AchievementMain reads the achievement table and saved
 * data, then places up to 20 AchievementCell objects one at a time under children named pos1 to
 * pos20, queuing each next slot only after the current cell's grow animation ends. Earned
 * achievements get their stamp sprite from a sprite sheet; others keep the prefab's StandbySprite.
 * Page buttons step the table offset by 20, delete the current cells and start over, and returning
 * to the main scene waits for an interstitial ad.
 */
using UnityEngine;
using System;
using System.Collections;
using Achievement;

public class AchievementCell: MonoBehaviourExt {


    private string mName;
    private int mTotal;
    public Sprite StandbySprite;
    private float factor;
    /// <summary>
    /// Target height in world units for the shown sprite.
    /// </summary>
    private float targetHeight = 1;


	// Use this for initialization
	void Start () {

        // Starts at zero scale; taskView grows it once SetItemName queues the task.
        this.gameObjectExt.transformExt.SetLocalScaleX ( 0.0f );
        this.gameObjectExt.transformExt.SetLocalScaleY ( 0.0f );
    }

    // Update is called once per frame
    void Update () {
        base.Update();
    }

    /// <summary>
    /// アイテム名と個数をセットし、画像の表示を開始する
    /// </summary>
    /// <param name="name">アイテム名</param>
    /// <param name="total">個数</param>
    public void SetItemName ( string name , int total ) {
        mName = name;
        mTotal = total;

        // Clears any running task first, so a second call restarts the display instead of running
        // two animations.
        TaskClear ();
        TaskExcutor.AddTask ( new taskfunc ( taskView ) );
    }

    /// <summary>
    /// セルを破棄
    /// </summary>
    public void DeleteMe()
    {
        Destory();
    }

    private bool taskView(TaskParam param)
    {
        if (param.mProceedCount == 0)
        {
            gameObjectExt.mSpriteRenderer.sprite = StandbySprite;
            var standByBounds = StandbySprite.bounds;
            // Scale that makes the sprite targetHeight tall; a sprite 2.5 units high gives 1 / 2.5
            // = 0.4. Requires StandbySprite to be set.
            factor = targetHeight / standByBounds.size.y;
        }

        // Eases the scale toward factor with 0.4 as the duration argument; the task returns false
        // once that call reports true.
        if (gameObjectExt.transformExt.EasingScaleTo ( factor , 0.4f ))
        {
            return false;
        }
        return true;
    }//end.

}





/// <summary>
/// 実績を画面に表示するメインプログラム
/// </summary>
public class AchievementMain : MonoBehaviourExt {
    
    /// <summary>
    /// CSVファイル
    /// </summary>
    CsvLoader mCsv;

    /// <summary>
    /// Loaded in Start before the first display task reads achievementData.
    /// </summary>
    SaveData mUserData = SaveData.Instance;

    /// <summary>
    /// Cells on the current page, deleted when the page changes.
    /// </summary>
    ArrayList cellList = new ArrayList();


    Sprite[] achievement_sprites;

    /// <summary>
    /// Table index offset of the current page: 0, 20, 40 and so on.
    /// </summary>
    int pageIndex;





	private const int NUM_INDEXS = 20;

    /// <summary>
    /// 初期化
    /// </summary>
    void Start()
    {
        mCsv = new CsvLoader("achievement");
        mUserData.Load ();
        TaskExcutor.AddTask(new taskfunc(viewAchievement));
    }

    private void Update()
    {
        base.Update();
    }

    AchievementCell current_cell;
    /// <summary>
    /// Slot on the current page being filled, 0 to 19; added to pageIndex it gives the table index.
    /// </summary>
    int index;
    private AchievementCell CreateAchievement(int viewIndex , string image_name = null) {

        //配置したときのTransformを設定。
        var transfrom = this.gameObject.transform.FindChild("pos" + (viewIndex + 1));
        GameObject parent = transfrom.gameObject;

        //セルを作成し、AchievementCellコンポーネントを取得する
        GameObjectExt achievementObj = Util.CreateInstance("AchievementCell", parent);
        AchievementCell retCell = achievementObj.master.GetComponent<AchievementCell>();

        if( image_name != null ) { 
                    //スタンプ画像の設定を行う
            if( achievement_sprites == null) {
                // The sheet is loaded on the first earned stamp and reused afterwards.
                achievement_sprites = Resources.LoadAll<Sprite>("Sprites/achievement/Seika01_Sheet");
            }
            // Null if no sprite in the sheet has that name.
            retCell.StandbySprite = Array.Find ( achievement_sprites , (Sprite sprite) => sprite.name.Equals ( image_name ));
        }
        return retCell;
    }//end



    /// <summary>
    /// スタンプを画面に表示します。
    /// </summary>
    private bool viewAchievement(TaskParam param)
    {

        if (param.mProceedCount == 0)
        {

            //表示するスタンプの情報を算出する

            int current_index = index + pageIndex;
            // The index column maps a screen position to an achievement id; e.g. slot 3 on the
            // second page reads index 23.
            int achievement_id = mCsv.FindGetDataFromKey<int>("index",string.Empty+current_index , "achievement_id");

            // An id absent from saved data is treated as not earned, so no image name is passed.
            if( mUserData.achievementData.ContainsKey ( achievement_id ) == false ) {
                current_cell = CreateAchievement ( index , null );
            }
            else {
                var image_name = mCsv.FindGetDataFromKey<string> ( "achievement_id" , string.Empty + achievement_id , "image_name" );
                current_cell = CreateAchievement ( index , image_name );
            }

            // Count defaults to 0 for ids absent from saved data.
            int total = mUserData.achievementData.GetValue ( achievement_id , 0 );
            string material = mCsv.FindGetDataFromKey<string>("achievement_id", string.Empty + achievement_id, "achievement_name");

            //現在位置にスタンプを配置する
            current_cell.SetItemName(material, total);

            cellList.Add(current_cell);

        }//end.

        // Waits for this cell's grow animation; only then is the next slot queued, so stamps
        // appear one by one.
        if (current_cell.isTaskEnd())
        {
            //次のインデックス
            index++;

            // After slot 19 the index resets for the next page and no further task is queued.
            if( index >= NUM_INDEXS ) {
                index = 0;
                return false;
            }
            else {
                //次の内容を実行
                TaskExcutor.AddTask(new taskfunc(viewAchievement));
            }
            return false;
        }
        return true;
    }


    /// <summary>
    /// 次のページボタン
    /// </summary>
    public void onNextPage()
    {

        // The page limit is the number of rows in the table: the last page has no next one.
        if ( pageIndex + NUM_INDEXS >= mCsv.Count() ) {
            // With 45 rows, pages start at 0, 20 and 40; from 40, 40 + 20 >= 45, so next does
            // nothing.
            return;
        }

        // Clears queued tasks so an unfinished display stops adding cells to the old page.
        TaskExcutor.Clear();

        index = 0;
        cellList.ForEach((object item) =>
        {
            AchievementCell targetInstance = (AchievementCell)item;
            targetInstance.DeleteMe();
        });
        cellList.Clear();

        pageIndex += ( NUM_INDEXS );

        TaskExcutor.AddTask(new taskfunc(viewAchievement));
    }

    /// <summary>
    /// 前のページボタン
    /// </summary>
    public void onPrevPage()
    {

        // Only moves back when at least one full page precedes the current one.
        if( pageIndex < NUM_INDEXS ) { 
            return;
        }

        TaskExcutor.Clear();

        index = 0;
        cellList.ForEach((object item) =>
        {
            AchievementCell targetInstance = (AchievementCell)item;
            targetInstance.DeleteMe();
        });
        cellList.Clear();

        pageIndex -= ( NUM_INDEXS );

        TaskExcutor.AddTask(new taskfunc(viewAchievement));
    }



    /// <summary>
    /// メインメニューに戻る
    /// </summary>
    public void onClickReturnToMain()
    {
        TaskClear();
        TaskExcutor.AddTask(new taskfunc(taskWaitForeAD));
    }

    BannerManagerScript mBannerManager;
    private bool taskWaitForeAD(TaskParam param)
    {
        if (param.mProceedCount == 0)
        {
            // Looked up by object name on the first run only; the scene must contain
            // "AdFullyBanner".
            mBannerManager = GameObject.Find("AdFullyBanner").gameObject.GetComponent<BannerManagerScript>();
            mBannerManager.ShowAdfurikunIntersAd(2);
        }

        // The scene changes only after the interstitial reports it is over; until then the task
        // returns true.
        if (mBannerManager.isOverAdInters())
        {
            //シーンの遷移
            LoadScene("Scene/ingame");
            return false;
        }

        return true;
    }

}//end.
