/*
 * Splash scene: two tasks registered in order hold the image for 2 seconds, then darken it each
 * frame for 1.5 seconds and load the Title scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TORTELIOScene : MonoBehaviourExt {
	//表示するImageをアタッチ
	[SerializeField]
	private Image image;

	float timer = 0.0f;

	// Use this for initialization
	void Start () {
		SaveData save = SaveData.Instance;
		TaskExcutor.AddTask (Stop, false);
		TaskExcutor.AddTask (FadeOut, false);

		SNSManager.Init();
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	bool Stop(TaskParam param){
		// timer is shared by both tasks; resetting it here lets FadeOut count its 1.5 seconds from
		// zero.
		if (timer >= 2.0f) {
			timer = 0;
			return false;
		}
		timer += Time.deltaTime;
		return true;
	}

	//フェードアウトます
	//sceneを遷移する
	bool FadeOut(TaskParam param){
		//時間経過したらtitleシーンに移動
		if (timer >= 1.5f) {
			TaskClear();
			SceneManager.LoadScene("Title");
			return false;
		}
		//フィードアウトします
		image.color -= new Color(0.0125f,0.0125f,0.0125f,0.0f);
		timer += Time.deltaTime;
		return true;
	}
}
