/*
 * Exposes the Button of a page navigation control to the pager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Achievement
{
    public class PageButton : MonoBehaviour
    {
        [SerializeField] private Button button;
        public Button Button { get { return this.button; } }
    }

}
