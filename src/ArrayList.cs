/*
 * Extends the non-generic ArrayList with callback-driven iteration: ForEach runs a callback on
 * every item, ForEachCondition stops at the first false, and RemoveForEach drops every item whose
 * callback returns false. Removal takes two passes through the shared deletelist, because removing
 * items while the foreach is running would invalidate the enumerator.
 */
using System;
using System.Collections;

//リスト拡張
public class ArrayList : System.Collections.ArrayList {
	//イベントハンドラ
	public delegate void EachEvent(System.Object item);
	public delegate bool EachEventCondition(System.Object item);

	//削除用リスト
	System.Collections.ArrayList deletelist = new System.Collections.ArrayList();

	//コピーコンストラクタ
	public ArrayList(ArrayList src) : base(src){}
	//コンストラクタ
	public ArrayList(){}

	//各要素に処理をかける 中断できない
	public void ForEach(EachEvent callback = null) {
		if (callback == null)
			return;	//イベント未設定

		foreach (var item in this) {
			callback (item);
		}
	}

	//各要素に処理をかける 処理が中断できる
	//falseが返ってきたら中断
	public bool ForEachCondition(EachEventCondition callback = null){
		if (callback == null)
			return false;	//イベント未設定

		foreach (var item in this) {
			if(!callback (item))
				return false;
		}
		return true;
	}

	//falseが返ってきたら削除
	public void RemoveForEach(EachEventCondition callback = null) {
		if (callback == null)
			return;	//イベント未設定

		foreach (var item in this) {
			if (!callback (item))
				deletelist.Add (item);
		}

		foreach (var item in deletelist) {
			Remove (item);
		}

		deletelist.Clear ();
	}
}
