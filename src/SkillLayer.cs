using UnityEngine;

/// <summary>
/// Becomes visible only when both flags are true.
/// </summary>
public class SkillLayer : MonoBehaviour {

	bool isActive,isActive2;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void SetActive(bool value)
	{
		isActive = value;
	}
	public void SetActive2(bool value )
	{
		isActive2 = value;
	}
	void ChangeActive()
	{
		// Only ChangeActive applies the flags; the setters just store them.
		gameObject.SetActive(isActive && isActive2);
	}
}
