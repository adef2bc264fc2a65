/*
 * Tallies defeated enemies by name and spawns one prefab row per name under this transform,
 * writing the name and the count into the row's first two Text components.
 */
using UnityEngine;
using System.Collections;

/**
 * 敵撃破スコアのスクロール表示クラス
 */
public class ResultScrollController : MonoBehaviour {

    // 撃破した敵情報一覧
    Dictionary<string, int> mNodeEnemyList = new Dictionary<string, int>();

    /**
     * スクロールView生成
     * 
     * @param destroiedEnemy ゲーム中に撃破した敵一覧
     */
    [SerializeField]
    private RectTransform prefab;
    public void SetNode(ArrayList destroiedEnemy)
    {
        // Counts restart from zero on each call.
        mNodeEnemyList.Clear();
        // 配列分、表示データ追加
        for (int i = 0; i < destroiedEnemy.Count; i++)
        {
            Enemy enemy = (Enemy)destroiedEnemy[i];
            // 敵の名前
            var enemyName = enemy.GetName();            
            int value = mNodeEnemyList.GetValue(enemyName, 0);
            // すでに登録されてたら敵撃破数を加算
            mNodeEnemyList.Add (enemyName, value + 1);
        }

        // リストに分別した撃破した敵一覧を表示
        mNodeEnemyList.ForEach((key, value) =>
        {
            var t = Object.Instantiate(prefab);
            t.SetParent(transform, false);
            // Text components come back in hierarchy order, so the prefab's name Text must come
            // before its count Text.
            var textComponets = t.GetComponentsInChildren<UnityEngine.UI.Text>();
            // 敵の名前を表示
            textComponets[0].text = string.Empty + key;
            // 撃破数を表示
            textComponets[1].text = string.Empty + value;
        });
    }

    void Start () {
	}
	
	void Update () {
	
	}
}
