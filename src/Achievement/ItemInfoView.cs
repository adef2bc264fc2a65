/*
 * Shows a detail popup for one achievement item and lets the player share it. Initialize must run
 * first: it stores the schema that every share handler reads for the item name, fills the image
 * and texts, and looks up a second picture in the achievement table by achievement_id. Awake wires
 * the back button to destroy the popup and four buttons to share paths (Twitter, LINE, Tumblr and
 * a general picture share). Each share handler plays a push sound, builds a message around the
 * item name and logs the share to analytics.
 */
using UnityEngine;
using UnityEngine.UI;
using Achievement;

namespace Achievement
{
    public class ItemInfoView : MonoBehaviour
    {
        [SerializeField] Image image;
        [SerializeField] Text nameText;
        [SerializeField] Text descriptionText;
        [SerializeField] Button backButton;
        [SerializeField] Button TwitterOpenButton;
        [SerializeField] Button LineOpenButton;
        [SerializeField] Button TumblrOpenButton;
        [SerializeField] Button moreOpenButton;
        [SerializeField] Image brivivioImage; //alsatra画像
        /// <summary>
        /// Set only by Initialize; every share handler reads AchievementName from it.
        /// </summary>
        AchievementSchema data;

        // Use this for initialization
        private void Awake ( )
        {
            backButton.onClick.AddListener ( Close );
            TwitterOpenButton.onClick.AddListener ( TwitterOpen );
            LineOpenButton.onClick.AddListener ( LineOpen );
            TumblrOpenButton.onClick.AddListener ( TumblrOpen );
            moreOpenButton.onClick.AddListener ( MoreOpen );
        }

        private void Close ( )
        {
            Destroy ( this.gameObject );
        }

        private void TwitterOpen ( )
        {

			SoundManager.Instance.SEStart ( SoundManager.SEID.Push1 );

            SNSManager.Init();
            // Access is checked twice: once to decide whether to set up Twitter, then again after
            // setup, so the tweet is posted only if access exists after InitTwitter.
            if(SNSManager.IsAccessTwitter() == false) {
                SNSManager.InitTwitter();
            }
            string message = string.Format(
                              "なんなんですか！alsatraのアプリにハマってますｗ\nalsatraグッズ「{0}」をゲット！\n http://app.example/share ＃なんなんですか　＃alsatra",
                                data.AchievementName);

            if( SNSManager.IsAccessTwitter ( ) ) {
                // The result is routed back by this object's name and the method name string, so
                // renaming OnCallBackTweet or the object breaks the callback.
                SNSManager.PostTweet(message, ScreenShotManager.Instance.ScreenShot() , this.gameObject.name, "OnCallBackTweet");
            }
        }

        void OnCallBackTweet ( string _args ) {

            // Only a "success" result is logged; any other string is ignored.
            if(_args == "success") {
                GoogleAnalyticsAgent.Instance.LogSNS(GoogleAnalyticsAgent.LogSNSType.Twitter);
            }

        }


        private void LineOpen()
        {
            SoundManager.Instance.SEStart ( SoundManager.SEID.Push1 );

            SNSManager.Init();

            string message = string.Format(
                              "なんなんですか！alsatraのアプリにハマってますｗ\nalsatraグッズ「{0}」をゲット！\n http://app.example/share ＃なんなんですか　＃alsatra",
                                data.AchievementName);

            SNSManager.PostLine(message);

            // Unlike the tweet, the LINE share is logged right after PostLine, without waiting for
            // any result.
            GoogleAnalyticsAgent.Instance.LogSNS(GoogleAnalyticsAgent.LogSNSType.Line);

        }

        private void TumblrOpen()
        {
            SoundManager.Instance.SEStart ( SoundManager.SEID.Push1 );

            SNSManager.Init();

            Caching.CleanCache();
            // The screenshot is saved as a PNG named with a fresh GUID, one level above the
            // temporary cache folder, so repeated shares write separate files.
            string savePath = Application.temporaryCachePath+"/../SavedScreen" + System.Guid.NewGuid().ToString() + ".png";

            System.IO.File.WriteAllBytes(savePath, ScreenShotManager.Instance.ScreenShot());

            string imagePath = savePath;
            // Tumblr gets the text split in two: the fixed first line as the post, and the item
            // line with link and tags as the comment.
            string post = string.Format(
                              "なんなんですか！alsatraのアプリにハマってますｗ");
            string comment = string.Format(
                               "alsatraグッズ「{0}」をゲット！\n http://app.example/share ＃なんなんですか　＃alsatra",
                                 data.AchievementName);
            SNSManager.PostTumblr(post, comment, imagePath);

            GoogleAnalyticsAgent.Instance.LogSNS(GoogleAnalyticsAgent.LogSNSType.Tumblr);
        }

        private void MoreOpen ( )
        {
            SoundManager.Instance.SEStart ( SoundManager.SEID.Push1 );

            Caching.CleanCache();
            string savePath = Application.temporaryCachePath + "/../SavedScreen" + System.Guid.NewGuid().ToString() + ".png";
            // Same file scheme as TumblrOpen; the saved path and the full message go to the
            // picture-file share manager.
            System.IO.File.WriteAllBytes(savePath, ScreenShotManager.Instance.ScreenShot());
            string imagePath = savePath;

            string body = string.Format(
        "なんなんですか！alsatraのアプリにハマってますｗ\nalsatraグッズ「{0}」をゲット！\n http://app.example/share ＃なんなんですか　＃alsatra",
                           data.AchievementName);
            //共有
            jp.co.zenvelia.share.DataShareManager.Instance.SharePictureFile(body,imagePath);

            GoogleAnalyticsAgent.Instance.LogSNS(GoogleAnalyticsAgent.LogSNSType.More);
        }

        public ItemInfoView Initialize(AchievementSchema data,Sprite sprite)
        {
            this.data = data;
            image.sprite = sprite;
            nameText.text = data.AchievementName;
            descriptionText.text = data.Text;

            //alsatra画像を探す
            var mCsv = new CsvLoader("achievement");
            // The id is turned into a string to match the key column; the returned
            // comment_image_name selects a sprite in the comment folder, and Resources.Load yields
            // null if no resource has that name.
            string image_name = mCsv.FindGetDataFromKey<string>("achievement_id",data.AchievementId.ToString() , "comment_image_name");
            brivivioImage.sprite = Resources.Load<Sprite>("Image/04_ResultScene/comment_brivivio/" + image_name);

            // Returns itself so the caller can chain Instantiate(...).Initialize(...).
            return this;
        }
    }
}
