using UnityEngine;

public class URLManager{
	//open url in browser
	public static void Open(string url){
		Application.OpenURL (url);
	}
}
