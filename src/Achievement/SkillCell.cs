/*
 * Grid cell for a skill: Initialize shows the skill thumbnail, or for a null skill a black,
 * unclickable slot, and clicks raise Clicked with the cell.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Achievement
{
    public class SkillCell : MonoBehaviour
    {
        [SerializeField] Image image;
        [SerializeField] Button button;
        public event Action<SkillCell> Clicked = _ => { };
        private SkillSchema data;
        public SkillSchema Data { get { return this.data; } }

        private void Awake()
        {
            this.button.onClick.AddListener(() => this.Clicked(this));
        }

        public SkillCell Initialize(SkillSchema data)
        {
            this.data = data;
            // A null slot disables the button so Clicked is never raised for it.
            if( data == null ) {
                image.color = Color.black;
                button.enabled = false;
            }
            else {
                image.sprite = Resources.Load<Sprite>("Image/53_SpecialList/thumbnail/" + data.ImageName);
            }
            return this;
        }
    }
}
