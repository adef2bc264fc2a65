/*
 * Switches between the skill page and the item page, which are siblings under one parent. Clicking
 * a page's tab calls SwichView, which shows only that page's buttons. It then swaps the two pages'
 * sibling indices so that the chosen page is drawn later, and refreshes it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Achievement
{
    public class TabView : MonoBehaviour
    {
        [SerializeField]
        private SkillPageView skillPageView;

        [SerializeField]
        private ItemPageView itemPageView;

        public SkillPageView SkillPageView { get { return skillPageView; } }
        public ItemPageView ItemPageView { get { return itemPageView; } }

        private void Awake()
        {
            // The skill tab passes false and the item tab passes true.
            skillPageView.TabClicked += () => SwichView(false);
            itemPageView.TabClicked += () => SwichView(true);
        }

        public void SwichView(bool isItem)
        {
            itemPageView.SetPageButtonVisible(isItem);
            skillPageView.SetPageButtonVisible(!isItem);
            
            // The two pages always keep the same pair of indices, and the selected page takes the
            // larger one. For example, with skill at 2, item at 1 and isItem true, skill moves to
            // 1 and item to 2.
            var skillIndex = skillPageView.transform.GetSiblingIndex();
            var itemIndex  = itemPageView.transform.GetSiblingIndex();
            
            var smallIndex = skillIndex > itemIndex ? itemIndex : skillIndex;
            var largeIndex = skillIndex > itemIndex ? skillIndex : itemIndex;
            
            if (isItem)
            {
                skillPageView.transform.SetSiblingIndex(smallIndex);
                itemPageView.transform.SetSiblingIndex(largeIndex);
                itemPageView.Refresh();
            }
            else
            {
                skillPageView.transform.SetSiblingIndex(largeIndex);
                itemPageView.transform.SetSiblingIndex(smallIndex);
                skillPageView.Refresh();
            }
        }
    }
}
