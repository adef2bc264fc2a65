/*
 * A component that shows one character sprite, chosen by index from a sprite set under
 * Sprites/SpriteFonts. The set is loaded by the first instance to run Awake and is shared
 * statically by all instances.
 */
using UnityEngine;
using System;

public class SpriteChar :  MonoBehaviourExt{
    private static Sprite[] sprites = null;
    private Sprite mSprite;
    public string FontName = string.Empty;

    private void Awake()
    {
        base.Awake();
        // Because the cache is static, FontName only matters for the first instance; later
        // instances reuse the same sprites.
        if(sprites == null){
            sprites = Resources.LoadAll<Sprite>("Sprites/SpriteFonts/"+FontName);
        }

    }
    // Use this for initialization
    void Start () {
	}
    public void SetChar(int idx){
        string name = string.Empty + idx;

        // The sprite whose name equals the decimal index is picked, for example "7" for 7;
        // Array.Find yields null when no name matches, such as for -1.
        mSprite = Array.Find(sprites,(Sprite sprite) =>
        {
            return sprite.name.Equals(name);
        });
        gameObjectExt.mSpriteRenderer.sprite = mSprite;
        // Sorting order 1 draws the character above sprites at the default order 0 in the same
        // layer.
        gameObjectExt.mSpriteRenderer.sortingOrder = 1;
    }
    public float GetWidth(){
        return mSprite.rect.width;
    }
    public float GetHeight(){
        return mSprite.rect.height;
    }
}
