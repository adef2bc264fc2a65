// Stand-in for the Adfurikun ad SDK (AdfurikunUtility, AdfurikunMovieRewardUtility): no ads are fetched; banners and
// interstitials print what they show, and the reward video reports its states to its source object by SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>Banners and interstitials.</summary>
public class AdfurikunUtility : MonoBehaviour
{
	// Frames an interstitial stays up before it reports closed.
	const int IntersFrames = 30;

	GameObject intersSrc;
	int intersIndex;
	int intersFramesLeft;

	public void showBannerAd(int index)
	{
		Debug.Log("[Ad] banner " + index + " shown");
	}

	public void hideBannerAd(int index)
	{
		Debug.Log("[Ad] banner " + index + " hidden");
	}

	/// <summary>Shows interstitial index; once closed, sends AdfurikunIntersAdClose(index) to src.</summary>
	public void showIntersAd(GameObject src, int index)
	{
		Debug.Log("[Ad] interstitial " + index + " shown");
		intersSrc = src;
		intersIndex = index;
		intersFramesLeft = IntersFrames;
	}

	public void cancelIntersAd()
	{
		intersSrc = null;
	}

	void Update()
	{
		if (intersSrc == null || --intersFramesLeft > 0) return;
		var src = intersSrc;
		intersSrc = null;
		Debug.Log("[Ad] interstitial " + intersIndex + " closed");
		src.SendMessage("AdfurikunIntersAdClose", intersIndex);
	}
}

/// <summary>
/// The reward video. States go to the source object's MovieRewardCallback as a list of
/// [state number, response message, alert message].
/// </summary>
public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public enum ADF_MovieStatus
	{
		NONE,
		PREPARED,
		PLAYING,
		FAILED,
		SUCCESS,
		CLOSE_MOVIE,
	}

	// Frames from initializing to prepared, and from playing to closed.
	const int PrepareFrames = 1;
	const int PlayFrames = 30;

	GameObject srcObject;
	readonly Queue<KeyValuePair<int, ADF_MovieStatus>> pending = new Queue<KeyValuePair<int, ADF_MovieStatus>>();
	int frame;

	public void setMovieRewardSrcObject(GameObject src)
	{
		srcObject = src;
	}

	public void initializeMovieReward()
	{
		pending.Enqueue(new KeyValuePair<int, ADF_MovieStatus>(frame + PrepareFrames, ADF_MovieStatus.PREPARED));
	}

	public void playMovieReward()
	{
		Debug.Log("[Ad] reward video played");
		pending.Enqueue(new KeyValuePair<int, ADF_MovieStatus>(frame + 1, ADF_MovieStatus.PLAYING));
		pending.Enqueue(new KeyValuePair<int, ADF_MovieStatus>(frame + 1 + PlayFrames, ADF_MovieStatus.CLOSE_MOVIE));
	}

	void Update()
	{
		frame++;
		while (pending.Count > 0 && pending.Peek().Key <= frame) {
			var state = pending.Dequeue().Value;
			Debug.Log("[Ad] reward video " + state);
			if (srcObject != null) srcObject.SendMessage("MovieRewardCallback", Args(state));
		}
	}

	// In Unity the SDK's source is compiled into the game's own assembly, so its ArrayList is the
	// one that name means there; the list is made as the type the receiver's callback takes.
	IList Args(ADF_MovieStatus state)
	{
		Type listType = typeof(System.Collections.ArrayList);
		foreach (var c in srcObject.GetComponents<MonoBehaviour>()) {
			var m = c.GetType().GetMethod("MovieRewardCallback", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters().Length == 1 && typeof(IList).IsAssignableFrom(m.GetParameters()[0].ParameterType)) {
				listType = m.GetParameters()[0].ParameterType;
				break;
			}
		}
		var list = (IList)Activator.CreateInstance(listType);
		list.Add((int)state);
		list.Add(string.Empty);
		list.Add(string.Empty);
		return list;
	}
}
