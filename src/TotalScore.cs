using UnityEngine;

public class TotalScore : UnityFont {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Calls the base Update each frame so UnityFont's per-frame work still runs.
		base.Update ();
	}
}
