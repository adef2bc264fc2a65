/*
 * Static helpers that send text to the Unity console; LogArray joins Util.Convert's output with
 * commas.
 */
using System;
using System.Collections;
using UnityEngine;
 
public class UDebug
{
	public static void Log(string s)
	{
		UnityEngine.Debug.Log(s);
	}

	public static void LogArray(ArrayList list)
	{
		string str = string.Join(",", Util.Convert(list));
		UnityEngine.Debug.Log(str);
	}
}
