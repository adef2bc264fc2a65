// Stand-in for Unity's engine (UnityEngine.Component, Behaviour, MonoBehaviour): component lookups, enabled state, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public bool CompareTag(string tag) { return owner.CompareTag(tag); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.BroadcastMessage(methodName, parameter, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (awoken && !destroyed && owner.activeInHierarchy)
					Engine.Send(this, value ? "OnEnable" : "OnDisable", null, false);
			}
		}

		public bool isActiveAndEnabled { get { return enabledValue && !destroyed && owner.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Engine.Call(this, methodName, value, false) as IEnumerator;
			return routine == null ? null : Coroutine.Start(this, routine, methodName);
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }

		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.ToArray()) if (c.routine == routine) c.Stop(); }

		public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop(); }

		public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }

		public void Invoke(string methodName, float time) { Coroutine.Start(this, InvokeLater(methodName, time), "Invoke:" + methodName); }

		IEnumerator InvokeLater(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName, null, true);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Coroutine.Start(this, InvokeRepeatingLater(methodName, time, repeatRate), "Invoke:" + methodName); }

		IEnumerator InvokeRepeatingLater(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Engine.Call(this, methodName, null, true);
				yield return new WaitForSeconds(repeatRate);
			}
		}

		public void CancelInvoke() { foreach (Coroutine c in coroutines.ToArray()) if (c.methodName != null && c.methodName.StartsWith("Invoke:")) c.Stop(); }

		public void CancelInvoke(string methodName) { StopCoroutine("Invoke:" + methodName); }

		public bool IsInvoking(string methodName) { return coroutines.Exists(c => c.methodName == "Invoke:" + methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
