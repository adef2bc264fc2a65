/*
 * Pages achievement items through PageViewBase. Initialize turns each schema into a factory that
 * builds an ItemCell only when its page is shown, and a cell click opens an ItemInfoView on the
 * enclosing canvas. Item sprites come from one resource per achievement table row, loaded on first
 * use and kept.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace Achievement
{
    public class ItemPageView : PageViewBase<ItemCell>
    {
        [SerializeField] ItemCell itemCellPrefab;
        [SerializeField] ItemInfoView itemInfoViewPrefab;

        private Sprite[] _achievementSprites;
        Sprite[] AchievementSprites {
            get{
                // Loaded on first access and cached; later reads reuse the same array.
                return _achievementSprites ?? (_achievementSprites = LoadAchievementSprites());
            }
        }

        public void Initialize(IEnumerable<AchievementSchema> schemas)
        {
            // Each factory captures its own schema; a new cell is instantiated every time the page
            // holding it is displayed.
            var cellProviders = schemas.Select(x=>new Func<ItemCell>(()=>this.CreateItemCellFromSchema(x))).ToArray();
            this.DisplayCells(cellProviders);
        }

        Sprite[] LoadAchievementSprites()
        {
            var list = new List<Sprite> ();

            var csv = new CsvLoader ( "achievement" );
            for( int i = 0 ; i < csv.Count () ; i++ ) {
                var file_name = csv.GetData<string> ( i , "image_name" );
                // A row whose image is missing from resources adds a null entry, which the lookup
                // in CreateItemCellFromSchema skips.
                list.Add ( Resources.Load<Sprite> ( "Image/52_ReraItemList/"+ file_name ) );
            }
            return list.ToArray ();
        }

        ItemCell CreateItemCellFromSchema(AchievementSchema schema)
        {
            // A null schema gets no sprite, nor do images missing from resources (null entries);
            // SingleOrDefault throws if two sprites share the image name.
            var sprite = schema == null ? null : AchievementSprites.Where(sp=>sp!=null && sp.name==schema.ImageName).SingleOrDefault();
            var cell = Instantiate(itemCellPrefab).Initialize(schema, sprite);
            cell.Clicked += x => this.ShowItemInfoView(x);
            return cell;
        }

        ItemInfoView ShowItemInfoView ( ItemCell cell )
        {
            SoundManager.Instance.SEStart ( SoundManager.SEID.Seiaka_Sentaku );

            var view = Instantiate ( this.itemInfoViewPrefab ).Initialize ( cell.Data , cell.Sprite );
            // Passing false keeps the prefab's local layout rather than its world position when it
            // moves under the canvas.
            view.transform.SetParent ( this.GetComponentInParent<Canvas> ().transform , false );

            return view;
        }
    }
}
