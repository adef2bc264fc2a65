/*
 * Touch phases whose values equal Unity's TouchPhase, so a phase casts straight to this type; None
 * sits apart at 99.
 */
using UnityEngine;

public enum TouchInfo
{
	None 		   = 99, //無しという答え
	Began          = (int)TouchPhase.Began,
	Moved          = (int)TouchPhase.Moved,
	Stationary     = (int)TouchPhase.Stationary,
	Ended          = (int)TouchPhase.Ended,
	Canceled       = (int)TouchPhase.Canceled,
}
