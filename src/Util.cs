/*
 * Static helpers shared across the game. Prefabs load from Resources under "Prefabs/" through a
 * name-keyed cache, which CreateInstance also uses. Touch input reads the left mouse button in the
 * editor and the first touch on a device, and GetTouchPosition feeds GetTouchWorldPosition. Swipe
 * keeps its start point in a static field, so a Began call must come before the matching Ended
 * call. The remaining helpers parse strings with a fallback of 0, flip quad UVs and step colors
 * toward a target.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;


public class Util
{
	/// <summary>
	/// Maps a prefab name to its loaded object and may hold null entries.
	/// </summary>
	private static Dictionary<string, GameObject> _prefab = new Dictionary<string, GameObject> ();
	//Prefab読込
	public static GameObject LoadPrefab(string name)
	{
		GameObject ret = null;
		
		_prefab.TryGetValue (name, out ret);
		// A cached null counts as a miss, whether it came from a failed load or
		// DeleteLoadPrefabCache, so the load is retried on every call. A failed load stores and
		// returns null.
		if (ret == null) {
			ret = Resources.Load ("Prefabs/" + name) as GameObject;
			_prefab[name] = ret;
		}

		return ret;
	}

	/// <summary>
	/// A null name empties the whole cache. A given name is set to null rather than removed, which
	/// LoadPrefab treats as a miss.
	/// </summary>
	public static void DeleteLoadPrefabCache(string name=null)
	{
		if (name == null) {
			_prefab.Clear ();
		} else {
			_prefab[name] = null;
		}
	}

	public static string[] Convert(System.Collections.ArrayList items) {
		// A null list gives null, and null elements stay null in the array, e.g. [1, null] becomes
		// ["1", null].
		return items == null ? null : items.Cast<object>().Select(x => x == null ? null : x.ToString()).ToArray();
	}

	public static int StringToInt(string str)
	{
		int ret = 0;
		// Parsing fails on null, empty, non-numeric or out-of-range text such as "3000000000"; the
		// failure is logged and 0 returned, which matches a real "0".
		if (!int.TryParse (str, out ret)) {
			Debug.Log ("error StringToInt str:" + str);
			ret = 0;
		}
		return ret;
	}

	public static float StringToFloat(string str)
	{
		float ret = 0f;
		// Same fallback as StringToInt: any parse failure is logged and yields 0f.
		if (!float.TryParse (str, out ret)) {
			Debug.Log ("error StringToFloat str:" + str);
			ret = 0f;
		}
		return ret;
	}
	//########################################
	//Prefabからインスタンスを作成

	//@param name リソース名
	//@param baseObject 位置の基準にするオブジェクト
	public static GameObjectExt CreateInstance(string name, GameObject baseObject=null)
	{
		// Requires a prefab that loads under this name, since its transform is read next.
		GameObject prefab = Util.LoadPrefab (name);
		// Without baseObject the instance keeps the prefab's own position. Rotation is always
		// identity.
		Vector3 pos = prefab.transform.position;
		if (baseObject != null) {
			pos = baseObject.transform.position;
		}
		var gobj = MonoBehaviour.Instantiate(prefab, pos, Quaternion.identity);

		GameObjectExt resource = new GameObjectExt (gobj);

		return resource;
	}

	/* 画像を反転させる。
	* 
	* http://forum.unity3d.com/threads/flip-quad-uv-components.22303/
	* 4頂点のPlaneが対象。
	*/
	public static void FlipQuadUV(GameObject go, bool horzFlip, bool vertFlip)
	{
		MeshFilter mf = go.GetComponent<MeshFilter>();
		Debug.Log(mf);
	    // uv returns a copy of the array, so the edits only take effect when assigned back at the
	    // end.
	    Vector2[] uvs = mf.mesh.uv;

	    // 4頂点のみ
	    if (uvs.Length != 4)
	    {
	        Debug.Log("Error: not a four vertices mesh");
	        return;
	    }

	    // Each flipped coordinate snaps to 0 or 1: a value close to 1 becomes 0 and anything else
	    // becomes 1, e.g. 0.5 becomes 1. It suits only quads whose UVs sit at the corners.
	    for(int i=0; i<uvs.Length; ++i)
	    {
	        if (horzFlip)
	        {
	            if (Mathf.Approximately(uvs[i].x, 1f))
	            {
	                uvs[i].x = 0f;
	            }
	            else
	            {
	                uvs[i].x = 1f;
	            }
	        }

	        if (vertFlip)
	        {
	            if (Mathf.Approximately(uvs[i].y, 1f))
	            {
	                uvs[i].y = 0f;
	            }
	            else
	            {
	                uvs[i].y = 1f;
	            }
	        }
	    }

	    mf.mesh.uv = uvs;
	}
	
	/// <summary>
	/// タッチ状態取得
	/// </summary>
	/// <returns>The touch.</returns>
	public static TouchInfo GetTouch()
	{
		// The editor checks the press before the hold, because the button also counts as held on
		// the press frame. Stationary and Canceled never come from the mouse.
		if (Application.isEditor)
		{
			if (Input.GetMouseButtonDown(0))
			{
				return TouchInfo.Began;
			}
			if (Input.GetMouseButton(0))
			{
				return TouchInfo.Moved;
			}
			if (Input.GetMouseButtonUp(0))
			{
				return TouchInfo.Ended;
			}
		}
		else
		{
			if(Input.touchCount > 0)
			{
				// Reads only the first touch; the cast works because the values match TouchPhase.
				return (TouchInfo)Input.GetTouch(0).phase;
			}
		}
		return TouchInfo.None;
	}

	//タッチ取れず対策で毎回newしない
	static Vector3 TouchPosition = Vector3.zero; 

	public static Vector3 GetTouchPosition()
	{
		if (Application.isEditor)
		{
			// In the editor the mouse position is returned even with no button down. On a device
			// with no touch the result is Vector3.zero.
			return Input.mousePosition;
		}else if (Input.touchCount > 0) {
			Touch t = Input.GetTouch (0);
			TouchPosition.x = t.position.x;
			TouchPosition.y = t.position.y;
			return TouchPosition;
		}
		return Vector3.zero;
	}
	
	//タッチ場所をベクトルで取得
	public static Vector3 GetTouchWorldPosition(Camera camera)
	{
		return camera.ScreenToWorldPoint (GetTouchPosition());
	}

	public static GameObject GetTouchGameObject(Camera camera,Vector3 touchPoint)
	{
		if (camera == null) {
			Debug.Log ("no camera");
			return null;
		}
		// The length is truncated to int, so a point such as (0.4, 0.3) counts as no touch, the
		// same as the zero from GetTouchPosition.
		if((int)touchPoint.magnitude == 0){
			Debug.Log ("no touch position");
			return null;
		}
		touchPoint = camera.ScreenToWorldPoint (touchPoint);
		// A zero-direction ray finds the 2D collider under the point itself.
		RaycastHit2D hit = Physics2D.Raycast (touchPoint, Vector2.zero);
		
		if (hit) {
			return hit.collider.gameObject;
		}

		return null;
	}

	/// <summary>
	/// Start point of the current swipe, shared by every caller.
	/// </summary>
	private static Vector2 firstPressPos;
	
	//スワイプ処理
	//return スワイプした向きだけど
	public static Vector2 Swipe(TouchInfo info,Vector2 pressPos)
	{
		if (info == TouchInfo.Began)
		{
			firstPressPos = pressPos;
		}
		
		if (info == TouchInfo.Ended)
		{	
			// Gives the unit direction from start to end, e.g. (100,100) to (200,100) gives (1,0).
			// Equal points normalize to zero, and with no earlier Began the stale or default start
			// is used.
			Vector2 curPos = pressPos - firstPressPos;
			curPos.Normalize ();
			return curPos;
		}
		
		// Began, Moved and every other phase return zero, so only Ended yields a direction.
		return Vector2.zero;
	}
	
	//色変化easing
	public static bool EasingColor(ref Color target,ref Color src, float speed,float minlimit = 0.001f) 
	{		
		// Color converts to Vector4 as (r, g, b, a), so the gap is measured across all four
		// channels.
		Vector4 normalrized = target - src;
		if(normalrized.magnitude < minlimit){
			src = target;
			return true;
		}
		// Each call covers a fixed fraction of the remaining gap, so the steps shrink. For
		// example, a gap of 0.5 at speed 0.1 moves 0.05 and then 0.045, and speed 1 lands on the
		// target in one call.
		normalrized *= speed;
		src.r += normalrized.x;
		src.g += normalrized.y;
		src.b += normalrized.z;
		src.a += normalrized.w;
		return false;
	}

	public static bool LinearColor(ref Color target,ref Color src, float speed,float minlimit = 0.001f) 
	{		
		// Each call moves src a fixed RGBA distance equal to speed, so a gap of 0.5 at speed 0.1
		// takes about five calls. The last step stops on the target; under minlimit it snaps and
		// returns true.
		Vector4 normalrized = target - src;
		if(normalrized.magnitude < minlimit){
			src = target;
			return true;
		}
		normalrized = normalrized.normalized * Math.Min(speed, normalrized.magnitude);
		src.r += normalrized.x;
		src.g += normalrized.y;
		src.b += normalrized.z;
		src.a += normalrized.w;
		return false;
	}

	public static Sprite GetSprite(Sprite[] sprites,string image_name)
	{
		// Returns the first sprite whose name equals image_name exactly and case-sensitively, or
		// null when none matches.
		Sprite result = Array.Find (sprites, delegate (Sprite sprite) {
			return sprite.name.Equals (image_name);
		});
		return result;
	}

}
