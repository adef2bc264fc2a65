/*
 * Lays out a string as a row of SpriteChar prefab instances spaced mFontSize apart and parented
 * under an empty holder object. SetText destroys the previous characters before building new ones,
 * and the other methods apply a position, scale, move or visibility to each character in the list.
 * The prefab is loaded into a static field by the first constructor, so every later SpriteFont
 * uses that same prefab whatever name it passes.
 */
using UnityEngine;
using System.Collections;
using System;

public class SpriteFont {
    public GameObjectExt gameObjectExt;
    private static GameObject mPrefab;
    private float mFontSize = 0.22f;
    private ArrayList mSpritesList = new ArrayList();

    //デコード用
    private static string _decode = "0123456789";
    
    public SpriteFont(string PrefabFontName, float fontsize = 0.22f){
        gameObjectExt = new GameObjectExt(null);
        gameObjectExt.master.name = "SpriteFont";
        if(mPrefab == null){
            mPrefab = Resources.Load("Prefabs/"+PrefabFontName) as GameObject;
        }
        mFontSize = fontsize;
    }

    /// <summary>
    /// The holder object is destroyed first, and then each character through its own Destory.
    /// </summary>
    public void Delete(){
        gameObjectExt.Destory();

        mSpritesList.ForEach((object item) =>{
            SpriteChar spChar = (SpriteChar)item;
            spChar.Destory();
        });
        mSpritesList.Clear();
    }
    public void SetText(string text, TextAlign align = TextAlign.RIGHT){
        mSpritesList.ForEach((object item) =>{
            SpriteChar spChar = (SpriteChar)item;
            spChar.Destory();
        });
        mSpritesList.Clear();

        // The offset depends on alignment, with CENTER checked before LEFT. For size 0.22 and
        // "123": the default gives x = 0.11, 0.33, 0.55; CENTER gives -0.22, 0, 0.22; LEFT gives
        // -0.55, -0.33, -0.11.
        float add = mFontSize/2;
        if((align & TextAlign.CENTER) != 0){
            add = -((text.Length-1)*mFontSize)/2;
        }else if( (align & TextAlign.LEFT) != 0){
            add = -((text.Length-1)*mFontSize)-mFontSize/2;
        }
        int count = 0;
        foreach(char c in text){
            
            // 文字オブジェクトを生成
            GameObject go = GameObject.Instantiate(mPrefab);
            GameObjectExt workGo = new GameObjectExt(go);
            Vector3 localpos = new Vector3(count*mFontSize+add,0,0);
            workGo.transform.parent = gameObjectExt.transform;
            workGo.transform.localPosition = localpos;
            workGo.transform.localScale = new Vector3(1.0f,1.0f,1.0f);

            // IndexOf maps '0' to '9' to 0 to 9 and any other character to -1, which SetChar then
            // looks up as a sprite named "-1".
            int index = _decode.IndexOf(c);
            SpriteChar workChar = go.GetComponent<SpriteChar>();
            workChar.SetChar(index);
            mSpritesList.Add(workChar);
            count++;
        }
    }
    /// <summary>
    /// This replaces the alignment offsets: the characters are placed from x, stepping by the font
    /// size.
    /// </summary>
    public void SetLocalPosition(float x,float y,float z){
        int count = 0;
        foreach(SpriteChar spChar in mSpritesList){
            spChar.gameObjectExt.transformExt.SetLocalPosition(x+count*mFontSize,y,z);
            count++;
        }
    }
    public void SetLocalScale(float x,float y){
        foreach(SpriteChar spChar in mSpritesList){
            spChar.gameObjectExt.transformExt.SetLocalScaleX(x);
            spChar.gameObjectExt.transformExt.SetLocalScaleY(y);
        }
    }
    public bool LinearToY(float targetY,float speed){
        int count = 0;
        foreach(SpriteChar spChar in mSpritesList){
            // Every character is stepped on each call; the result is true only when all of them
            // report arrival, which includes an empty list.
            if(spChar.gameObjectExt.transformExt.LinearToY(targetY,speed)){
                count++;
            }
        }
        return count == mSpritesList.Count;
    }
    public void SetActive(bool flag){
        foreach(SpriteChar spChar in mSpritesList){
            spChar.gameObjectExt.master.SetActive(flag);
        }
    }
    public void SetShow(bool flag){
        foreach(SpriteChar spChar in mSpritesList){
            spChar.gameObjectExt.SetShow(flag);
        }
    }
}
