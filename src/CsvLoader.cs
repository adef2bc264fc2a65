using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

//CSV読み込みクラス
public class CsvLoader {
	//読み込んだファイルの文字列を行ごとに分けたデータを格納するList
	//List<row<Colum<string>>>
	protected List<object[]> mCsvDatas;
	//ヘッダのキー名一覧
	protected System.Collections.Generic.Dictionary<string, int> mCsvHeader = new System.Collections.Generic.Dictionary<string, int>();

	//コンストラクタ
	public CsvLoader(string filename)
	{
		//ファイルが読み込まれていなければ読み込む
		if (mCsvDatas == null)
		{
			// The path is under a Resources/Csv folder and given without the file extension.
			TextAsset textAsset = Resources.Load("Csv/" + filename) as TextAsset;

			//Parseに読み込んだファイルのテキスト情報を渡して、csv分割
			this.Parse(textAsset);
		}
	}

	//CSVをパースする
	private void Parse(TextAsset csv)
	{
		mCsvDatas = new List<object[]>();

		var reader = new StringReader(csv.text);
		var csvReader = new CsvHelper.CsvReader(reader, System.Globalization.CultureInfo.InvariantCulture);

		// The first line is read as the header before the rows, so row 0 here is the first data line.
		csvReader.Read();
		csvReader.ReadHeader();
		while(csvReader.Read()){
			string[] rowRecord = csvReader.Parser.Record;
			mCsvDatas.Add(rowRecord); // row.
		}

		// The header read above gives the column numbers. Duplicate header names make Add throw.
		string[] headerRecord = csvReader.HeaderRecord;
		for(int i=0;i<headerRecord.Length;i++){
			//ヘッダーキー情報を追加 名前,列番号
			mCsvHeader.Add(headerRecord[i], i);
		}
	}


	//指定した行・指定したキーの要素を返す
	public T GetData<T>(int row, string columName)
	{
		// An unknown column name throws KeyNotFoundException.
		int selectIndex = mCsvHeader[columName];

		object value = mCsvDatas[row][selectIndex];

		// 引数にintを含んでいる場合、intに変換
		if(typeof(T) == typeof(int))
		{
			// int and float values are parsed from the stored string in the invariant culture, as the
			// file is read.
			return (T)Convert.ChangeType(int.Parse((string)value, System.Globalization.CultureInfo.InvariantCulture), typeof(T));
		}
		// 引数にfloatを含んでいる場合、floatに変換
		if(typeof(T) == typeof(float))
		{
			return (T)Convert.ChangeType(float.Parse((string)value, System.Globalization.CultureInfo.InvariantCulture), typeof(T));
		}

		// Any other T is a direct cast of the stored string, so only string or object work here.
		return (T)value;
	}

	//指定したキーの要素を探し、その行を返す
	//検索した値が見つからなければ-1が返る
	public int FindGetData(string findvalue, string columName)
	{
		int count = mCsvDatas.Count;
		for (int i = 0; i < count; i++) {
			string value = GetData<string>(i,columName);
			// CompareTo is culture-sensitive. The first matching row wins.
			if (value.CompareTo (findvalue) == 0) {
				return i;
			}
		}
		return -1;
	}

	//指定したキーの要素を探し、その行をすべて返す
	//検索した値が見つからなければ要素数0を返す
	public ArrayList FindGetAll(string findvalue, string columName)
	{
		ArrayList returnValue = new ArrayList();
		int count = mCsvDatas.Count;
		for (int i = 0; i < count; i++) {
			string value = GetData<string>(i,columName);
			if (value.CompareTo (findvalue) == 0) {
				// Collects row indices in file order, not values. The list is empty when nothing
				// matches.
				returnValue.Add (i);
			}
		}
		return returnValue;
	}

	public T FindGetDataFromKey<T>(string keyColum, string keyValue, string getColum){
		// A missing key gives row -1, which GetData rejects with an out-of-range exception.
		int row = FindGetData (keyValue, keyColum);
		return GetData<T> (row, getColum);
	}

	public ArrayList FindGetAllFromKey<T>(string keyColum, string keyValue, string getColum){
		ArrayList rows = FindGetAll (keyValue, keyColum);
		ArrayList returnValue = new ArrayList();
		int count = rows.Count;
		for (int i = 0; i < count; i++) {
			int row = (int)rows [i];
			returnValue.Add (GetData<T>(row, getColum));
		}
		return returnValue;
	}

	//全行数を取得
	public int Count(){
		return mCsvDatas.Count;
	}

	//全データを返す
	public Dictionary<string, string>[] GetAllData()
	{
		//配列を定義
		Dictionary<string, string>[] returnValue = new Dictionary<string, string>[mCsvDatas.Count];
		int i = 0;
		foreach (var rowData in mCsvDatas) {
			Dictionary<string, string> hash = new Dictionary<string, string> ();
			foreach (var pair in mCsvHeader) {
				// Every row needs at least as many fields as the header, or this index throws.
				string value = (string)rowData [pair.Value];
				hash.Add (pair.Key, value);
			}
			returnValue [i++] = hash;
		}
		return returnValue;
	}
}
