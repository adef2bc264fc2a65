/*
 * Extends the generic Dictionary with an Add that overwrites, lookup with a default value,
 * callback iteration and removal, JSON round-tripping through JsonUtility and a Serialization
 * wrapper, and an in-place sort. RemoveForEach first collects keys in deletelist and removes them
 * only after the enumeration ends, so the dictionary is never changed mid-loop. It then clears the
 * list for the next call.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//リスト拡張
public class Dictionary<TKey , TValue> : System.Collections.Generic.Dictionary<TKey , TValue> {
	//イベントハンドラ
	public delegate void EachEventKeyValue(System.Object key , System.Object value);
	public delegate bool EachEventConditionKeyValue(System.Object key  , System.Object value);

	//削除用リスト
	System.Collections.ArrayList deletelist = new System.Collections.ArrayList ();

	//同じキーは上書き
	public void Add( TKey key , TValue value ){
		// Hides the base Add, so an existing key has its value replaced instead of throwing.
		if (this.ContainsKey ( key ))
			this [ key ] = value;
		else
			base.Add ( key , value );
	}

	//デフォルト値返し
	public TValue GetValue(TKey key , TValue defaultValue = default(TValue)){
		if (this.ContainsKey (key))
			return this [ key ];
		return defaultValue;
	}

	//各要素に処理をかける 中断できない
	public void ForEach( EachEventKeyValue callback = null ){
		if( callback == null )
			return; //イベント未設定

		foreach( var kv in this ){
			callback ( kv.Key , this [ kv.Key ] );
		}
	}

	//各要素に処理をかける 処理が中断できる
	//falseが返ってきたら中断
	public bool ForEachCondition( EachEventConditionKeyValue callback = null ){
		// An empty dictionary returns true; only a missing callback gives false.
		if( callback == null )
			return false;	//イベント未設定

		foreach( var kv in this ){
			if( !callback ( kv.Key , this [ kv.Key ] ) )
				return false;
		}
		return true;
	}

	//値がfalseを返したらRemove
	public void RemoveForEach( EachEventConditionKeyValue callback = null ){
		if( callback == null )
			return;	//イベント未設定

		foreach( var kv in this ){
			if( !callback ( kv.Key , this [ kv.Key ] ) )
				deletelist.Add (kv.Key);
		}

		foreach( TKey key in deletelist ){
			Remove ( key );
		}

		deletelist.Clear ();
	}

	//ソートはしないので要素の更新のタイミングでソートしてください
	// Json化
	public string ToJson() {
		return JsonUtility.ToJson(new Serialization<TKey, TValue>(this));
	}
	// JsonからDictionaryインスタンスへ変換
	public void FromJson(string json) {
		//一度ディクショナリ型に変換
		System.Collections.Generic.Dictionary<TKey, TValue> temp = JsonUtility.FromJson<Serialization<TKey, TValue>>(json).ToDictionary(); 

		//親Dictionaryを削除
		Clear(); 

		//中身を一つずつ追加
		foreach(var item in temp)
		{
			Add(item.Key, item.Value);
		}
	}


	/// <summary>
	/// Copies the pairs to a list and sorts it with the comparison, then clears the dictionary and
	/// re-adds the pairs in sorted order; keys and values are unchanged.
	/// </summary>
	public void Sort(Comparison<KeyValuePair<TKey , TValue>> comparison)
	{
		List<KeyValuePair<TKey , TValue>> list = new List<KeyValuePair<TKey , TValue>> (this);
		list.Sort (comparison);

		this.Clear ();

		foreach (KeyValuePair<TKey , TValue> pair in list) {
			this.Add (pair.Key, pair.Value);
		}

	}



}
