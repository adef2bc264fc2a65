/*
 * Captures every Unity log message from Awake until OnDestroy, keeps the six most recent, and
 * draws them each GUI pass as labels inside a box. The box and inner area are computed once in
 * Awake from the public fields, so changes made after Awake do not move or resize it.
 */
using UnityEngine;
using System.Collections;

//MonoBehaviour:シーンにアタッチされたゲームオブジェクトに割り当てられるスクリプト
public class LogMonitor : MonoBehaviour {

	const float INNER_X = 8;
	const float INNER_Y = 5;
		
	Rect outer;  // 外枠
	Rect inner;  // 内枠
	
	private System.Collections.ArrayList mConditions = new System.Collections.ArrayList();

	public float POS_X = 10;
	public float POS_Y = 10;
	public float GUI_WIDTH = 800;
	public float GUI_HEIGHT = 200;
	public int FONTSIZE = 20;
	private GUIStyle guiStyle = new GUIStyle();

	private void Awake() {
		// The handler is removed in OnDestroy.
		Application.logMessageReceived += LogCallBackHandler;
		guiStyle.normal.textColor = Color.white;
		guiStyle.fontSize = FONTSIZE;
		outer = new Rect(POS_X, POS_Y, GUI_WIDTH, GUI_HEIGHT);
		// The inner area is inset on every side. With the defaults it becomes (18, 15, 784, 190).
		inner = new Rect(POS_X+INNER_X,POS_Y+INNER_Y ,GUI_WIDTH-INNER_X*2, GUI_HEIGHT-INNER_Y*2);
	}
	
	private void OnDestroy() {
		Application.logMessageReceived -= LogCallBackHandler;
	}

	private void LogCallBackHandler(string condition, string stackTrace, LogType type) {
		SetLogData(condition);
	}
	
	private void SetLogData(string condition)
	{
		// The newest message goes to index 0, and a seventh entry drops the oldest one at index 6.
		mConditions.Insert(0, condition);
		if (mConditions.Count > 6) {
			mConditions.RemoveAt(6);
		}

	}

	//ログの表示
	private void OnGUI()
	{
		GUI.Box(outer, string.Empty);
		GUILayout.BeginArea(inner);
		GUILayout.BeginVertical ();
		// Drawing from the end of the list puts the oldest message at the top and the newest at
		// the bottom.
		for(int i=0;i<mConditions.Count;i++){
			GUILayout.Label(string.Empty + mConditions[(mConditions.Count-i-1)],guiStyle);
		}
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}
}
