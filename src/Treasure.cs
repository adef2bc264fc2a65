using UnityEngine;

public class Treasure : MonoBehaviourExt {
		/// <summary>
		/// Shared by all instances, so the sheet loads once. Each Treasure then picks a random
		/// sprite from it.
		/// </summary>
		static Sprite[] sprites;

		// Use this for initialization
		void Start () {
			if( sprites == null ){ sprites = Resources.LoadAll<Sprite>("Sprites/Matryoshaka_MatryoshakaSheet"); }
			// The int Range excludes its max, so the index stays in bounds. An empty sheet throws.
			gameObjectExt.mSpriteRenderer.sprite = sprites [Random.Range (0, sprites.Length)];
		}
	
		// Update is called once per frame
		void Update () {
			base.Update ();
		}
}
