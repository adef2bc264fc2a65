/*
 * Grid cell for one achievement. Initialize stores the schema and sprite and hides the background
 * when there is no sprite. A null schema blacks out the image and disables the button. Clicks
 * raise Clicked with the cell itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Achievement
{    
    public class ItemCell : MonoBehaviour
    {
        [SerializeField] Image image;
        [SerializeField] Image imageBG;
        [SerializeField] Button button;

        /// <summary>
        /// The empty default handler lets Clicked be raised without a null check.
        /// </summary>
        public event System.Action<ItemCell> Clicked = (ItemCell a) => { };

        AchievementSchema data;
        public AchievementSchema Data { get { return data; } }
        public Sprite Sprite { get { return image.sprite; } }

        void Awake()
        {
            button.onClick.AddListener(() => Clicked(this));
        }
        
        public ItemCell Initialize(AchievementSchema data, Sprite sprite)
        {
            this.data = data;
            if (sprite != null)
                image.sprite = sprite;
            else
                imageBG.enabled = false;

            if (data == null)
            {
                image.color = Color.black;
                button.enabled = false;
            }

            return this;
        }
    }
}
