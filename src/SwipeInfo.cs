/*
 * Swipe directions 0 to 3, with None kept at 99 so it never matches a direction.
 */
using UnityEngine;

//スワイプ情報
public enum SwipeInfo {
  None  = 99, //無しという答え
  Up    = 0,
  Down  = 1,	
  Left  = 2,
  Right = 3,
}
