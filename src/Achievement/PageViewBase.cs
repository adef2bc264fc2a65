/*
 * Generic pager that shows a list of cell factories in fixed-size pages on a grid. DisplayCells
 * replaces the factories and shows page 0; SetPage clamps the page, slices out that page's
 * factories, hands them to the grid and then shows or hides the prev and next buttons. Prev and
 * next clicks first run an interstitial ad task and change the page only once the ad is over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Achievement;

namespace Achievement
{
    public class PageViewBase<TCell> : MonoBehaviourExt where TCell : Component
    {
        /// <summary>
        /// Cells per page; must be positive for the page math in PageCount and SetPage.
        /// </summary>
        [SerializeField] private int cellCountPerPage = 20;
        [SerializeField] private Button tabButton;
        [SerializeField] private PageButton nextButton;
        [SerializeField] private PageButton prevButton;
        [SerializeField] private GridView grid;

        private int currentPage;
        /// <summary>
        /// Factories rather than cells: cells exist only for the page on screen.
        /// </summary>
        private readonly List<Func<TCell>> cellProviders = new List<Func<TCell>>();

        /// <summary>
        /// Starts with an empty handler so invoking it needs no null check.
        /// </summary>
        public event Action TabClicked = () => { };

        int PageCount {
            // An empty list still counts as one page so the clamp in SetPage stays valid; e.g. 45
            // factories at 20 per page give ceil(2.25) = 3 pages.
            get { return this.cellProviders.Count == 0 ? 1 : Mathf.CeilToInt((float)this.cellProviders.Count / (float)cellCountPerPage); }
        }

        private void Awake()
        {
            base.Awake();

            this.tabButton.onClick.AddListener(this.OnTabClicked);
            this.nextButton.Button.onClick.AddListener(this.OnNextButtonClicked);
            this.prevButton.Button.onClick.AddListener(this.OnPrevButtonClicked);
        }

        protected void Update()
        {
            base.Update ();
        }

        public void DisplayCells(IEnumerable<Func<TCell>> cellProviders)
        {
            this.ClearAll();
            this.cellProviders.AddRange(cellProviders);
            this.SetPage(0);
        }

        public void Refresh()
        {
            // Rebuilds the current page, so its cells are created anew from their factories.
            this.SetPage(this.currentPage);
        }

        public void ClearAll()
        {
            this.cellProviders.Clear();
            this.ClearCurrentPage();
        }

        public void ClearCurrentPage()
        {
            this.grid.Clear();
        }

        /// <summary>
        /// The next SetPage call overrides these through UpdatePageButtons.
        /// </summary>
        public void SetPageButtonVisible(bool value)
        {
            this.nextButton.gameObject.SetActive(value);
            this.prevButton.gameObject.SetActive(value);
        }

        private void SetPage(int page)
        {
            this.ClearCurrentPage();

            // Clamping keeps out-of-range requests, such as next on the last page, on a valid
            // page.
            page = Mathf.Clamp(page, 0, this.PageCount-1);
            this.currentPage = page;

            var startIndex = page * this.cellCountPerPage;
            // The last page is shortened; with 45 factories, page 2 starts at 40 and 40 + 20 > 45,
            // so it takes 5.
            var cellCount = (startIndex + this.cellCountPerPage) > this.cellProviders.Count ? this.cellProviders.Count - startIndex : this.cellCountPerPage;

            // Factories are wrapped to yield the cell's Transform; nothing is created until the
            // grid calls them.
            var viewProviders = this.cellProviders.Select(x => new Func<Transform>(() => x().transform))
                                                  .Skip(startIndex)
                                                  .Take(cellCount)
                                                  .ToArray();
            grid.Display(viewProviders, this.cellCountPerPage);

            this.UpdatePageButtons();
        }

        private void OnTabClicked()
        {
            SoundManager.Instance.SEStart ( SoundManager.SEID.Push1 );

            this.TabClicked();
        }

        private void OnPrevButtonClicked()
        {
            SoundManager.Instance.SEStart ( SoundManager.SEID.Push1 );

            TaskExcutor.AddTask ( new taskfunc ( this.taskWaitForeAD1));
        }

        private void OnNextButtonClicked()
        {
            SoundManager.Instance.SEStart ( SoundManager.SEID.Push1 );

            TaskExcutor.AddTask ( new taskfunc ( this.taskWaitForeAD2));
        }

        private bool taskWaitForeAD1(TaskParam param)
        {
            // The first run shows the interstitial; later runs only check whether it is over,
            // returning true until then.
            if (param.mProceedCount == 0)
            {
                AdfurikunController.Instance.ShowAdfurikunIntersAd(AdfurikunController.FrequencyType.AchievementPageChange);
            }

            if (AdfurikunController.Instance.IsOverAdInters())
            {
                // currentPage is read when the ad ends, not at click time; SetPage clamps the
                // result at page 0.
                this.SetPage(this.currentPage - 1);
                return false;
            }

            return true;
        }

        private bool taskWaitForeAD2(TaskParam param)
        {
            if ( param.mProceedCount == 0 ) {
                AdfurikunController.Instance.ShowAdfurikunIntersAd ( AdfurikunController.FrequencyType.AchievementPageChange );
            }

            if ( AdfurikunController.Instance.IsOverAdInters () ) {
                // Same as the previous-page task, one page forward and clamped at the last page.
                this.SetPage ( this.currentPage + 1 );
                return false;
            }
            return true;
        }

        private void UpdatePageButtons()
        {
            // Prev is hidden on the first page and next on the last, so both hide when there is
            // one page.
            this.prevButton. gameObject.SetActive(this.currentPage > 0);
            this.nextButton. gameObject.SetActive(this.currentPage < this.PageCount-1);
        }
    }
}
