/*
 * Fills a paged list with skill cells built from schemas and opens a detail view when a cell is
 * clicked. Initialize wraps each schema in a factory delegate and passes them to DisplayCells in
 * the base class, so a cell is built only when the base calls its factory. Clicking a cell plays a
 * selection sound and instantiates the info view under the parent Canvas. The info view logs an
 * analytics event when its video link is opened. Thumbnail sprites are loaded once from the
 * "skill" CSV on first access and then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Achievement
{
    public class SkillPageView : PageViewBase<SkillCell>
    {
        [SerializeField]
        private SkillCell skillCellPrefab;

        [SerializeField]
        private SkillInfoView skillInfoViewPrefab;
        
        // サムネイル画像一覧
        // リソースから取得すると毎回ロードされて時間がかかるので
        // 事前にスプライトの弐を作っておく
        private Sprite[] _skillSprites = null;
        /// <summary>
        /// Loads the sprites on the first read and returns the same cached array on every later
        /// read.
        /// </summary>
        private Sprite[] SkillSprites
        {
            get
            {
                return _skillSprites ?? (_skillSprites = LoadSkillSprites());
            }
        }
        
        public void Initialize(IEnumerable<SkillSchema> schemas)
        {
            // Each schema is captured in a Func, so its cell is instantiated only when the base
            // invokes it. ToArray makes the schema sequence be enumerated once, here.
            var actions = schemas.Select(x => new Func<SkillCell>(() => CreateSkillCellFromSchema(x))).ToArray();
            DisplayCells(actions);
        }
        
        // スプライト画像を読み込む
        private Sprite[] LoadSkillSprites() {
        	var spriteList = new List<Sprite>();
        	
            //CSVから必要な情報を読み込む
            CsvLoader csvLoader = new CsvLoader("skill");
            
            // One sprite is added per CSV row, in row order, so index i in the array matches row
            // i. An image that Resources.Load cannot find adds a null entry rather than shifting
            // the later indices.
            for (int i = 0; i < csvLoader.Count(); i++) {
            	var imageName = csvLoader.GetData<string>(i, "image_name");  // 必殺技画像名
            	
            	Sprite spriteData = Resources.Load<Sprite> ("Image/53_SpecialList/thumbnail/" + imageName);
            	
            	spriteList.Add(spriteData);
            }
        	
        	return spriteList.ToArray();
        }

        private SkillCell CreateSkillCellFromSchema(SkillSchema schema)
        {
            var cell = Instantiate(skillCellPrefab).Initialize(schema);
            // The handler receives the clicked cell, so this one lambda serves every cell.
            cell.Clicked += x => ShowSkillInfoView(x);
            return cell;
        }

        private SkillInfoView ShowSkillInfoView(SkillCell cell)
        {
            SkillSchema skillSchema = cell.Data;
            
            // 必殺技一覧から項目を選択したSE
            SoundManager.Instance.SEStart(SoundManager.SEID.Seiaka_Sentaku);
            
            var view = Instantiate(skillInfoViewPrefab).Initialize(skillSchema, false, -1);
            // Passing false to SetParent keeps the prefab's local layout relative to the nearest
            // ancestor Canvas rather than keeping its world position.
            view.transform.SetParent(GetComponentInParent<Canvas>().transform, false);

            // skillSchema is captured here, so the event logs the name of the skill whose view was
            // opened.
            view.YouTubeOpened += () =>
            {
                GoogleAnalyticsAgent.Instance.LogEvent("動画", "必殺技一覧", skillSchema.SkillName, 1L);
            };

            return view;
        }
    }
}
