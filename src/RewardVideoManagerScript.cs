/*
 * Wraps the reward-video utility as a persistent singleton that registers itself as the utility's
 * callback target. It tracks the latest movie status and runs one caller callback per playback.
 * PlayRewardVideo refuses with a message unless the status is prepared or closed; otherwise it
 * stores the callback and starts playback. MovieRewardCallback records the status, maps unknown
 * values to NONE, and fires the stored callback once on close or failure.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RewardVideoManagerScript : SingletonMonoBehaviour<RewardVideoManagerScript>
{
	[SerializeField]
	AdfurikunMovieRewardUtility m_AdfuriUtilityScript;

	AdfurikunMovieRewardUtility.ADF_MovieStatus m_AdfuriState;
	UnityAction<Boolean, String> m_PlayEndCallback = null;

	void Awake ()
	{
		if (this != RewardVideoManagerScript.Instance)
		{
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(this.gameObject);
		
		// 自信の初期化
		Initialize ();
	}

	void Update ()
	{
	}

	public bool IsValidRewardVideo()
	{
		switch (m_AdfuriState)
		{
			case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARED:
			// CLOSE_MOVIE also counts as ready, so another video can be requested right after one
			// closes.
			case AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE_MOVIE:
			{
				return true;
			}
			default:
			{
				return false;
			}
		}
	}

	public void Initialize()
	{
		m_AdfuriUtilityScript.setMovieRewardSrcObject(this.gameObject);
		m_AdfuriUtilityScript.initializeMovieReward();
	}

	public void PlayRewardVideo(UnityAction<Boolean, String> _callback)
	{
		if (!IsValidRewardVideo())
		{
			_callback(false, "動画の準備が出来ていません。");
			return;
		}
		// Only one callback is held, so a second play started before the first ends replaces it.
		m_PlayEndCallback = _callback;
		m_AdfuriUtilityScript.playMovieReward();
	}

	void MovieRewardCallback(ArrayList _vars)
	{
		// Expects at least three entries, with the status number first.
		int nStateNo = (int)_vars [0];
		string responseMessage = (string)_vars [1];
		string alertMessage = (string)_vars [2];

		var advResult = (AdfurikunMovieRewardUtility.ADF_MovieStatus)nStateNo;
		switch (advResult) {
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARED:
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PLAYING:
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FAILED:
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.SUCCESS:
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE_MOVIE:
			// PLAYING, PREPARED and SUCCESS only update the state; only CLOSE_MOVIE and FAILED end
			// a playback.
			m_AdfuriState = advResult;
			break;
		default:
			m_AdfuriState = AdfurikunMovieRewardUtility.ADF_MovieStatus.NONE;
			break;
		}

		if (m_PlayEndCallback != null)
		{
			if (m_AdfuriState == AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE_MOVIE)
			{
				m_PlayEndCallback(true, String.Empty);
				// Cleared after the call, so a later status update cannot fire the same callback
				// twice.
				m_PlayEndCallback = null;
			}
			else if (m_AdfuriState == AdfurikunMovieRewardUtility.ADF_MovieStatus.FAILED)
			{
				m_PlayEndCallback(false, "動作の再生に失敗しました");
				m_PlayEndCallback = null;
			}
		}
	}
}
