// Stand-in for Unity's engine (UnityEngine.Events.UnityEventBase, UnityEvent): runtime listeners, and persistent listeners
// (what the inspector wires: a method called by name on a target object) that Instantiate copies with the target remapped.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEventBase
	{
		class PersistentCall
		{
			public Object target;
			public string methodName;
			public bool hasArgument;
			public object argument;
		}

		List<PersistentCall> persistentCalls = new List<PersistentCall>();
		List<Delegate> runtimeCalls = new List<Delegate>();

		/// <summary>Wires methodName of target as the inspector would (no argument). Copied by Instantiate.</summary>
		public void AddPersistentListener(Object target, string methodName)
		{
			persistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
		}

		/// <summary>A copy for an instantiated object: persistent calls with their targets remapped, no runtime listeners.</summary>
		internal UnityEventBase CloneForInstantiate(Func<Object, Object> remap)
		{
			UnityEventBase copy = (UnityEventBase)MemberwiseClone();
			copy.runtimeCalls = new List<Delegate>();
			copy.persistentCalls = new List<PersistentCall>();
			foreach (PersistentCall call in persistentCalls)
			{
				Object argObject = call.argument as Object;
				copy.persistentCalls.Add(new PersistentCall
				{
					target = remap(call.target),
					methodName = call.methodName,
					hasArgument = call.hasArgument,
					argument = (object)argObject != null ? remap(argObject) : call.argument
				});
			}
			return copy;
		}

		protected void AddCall(Delegate call) { runtimeCalls.Add(call); }

		/// <summary>Calls the persistent listeners and gives the runtime ones as they were before, for the caller to call next, as Unity orders them.</summary>
		protected Delegate[] InvokePersistent()
		{
			Delegate[] runtime = runtimeCalls.ToArray();
			foreach (PersistentCall call in persistentCalls.ToArray())
			{
				// A destroyed or missing target is skipped, as in Unity.
				if (call.target == null)
					continue;
				MethodInfo method = FindMethod(call);
				if (method == null)
					throw new MissingMethodException(call.target.GetType().Name, call.methodName);
				try
				{
					method.Invoke(method.IsStatic ? null : call.target, call.hasArgument ? new object[] { call.argument } : new object[0]);
				}
				catch (TargetInvocationException e)
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
			return runtime;
		}

		static MethodInfo FindMethod(PersistentCall call)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = call.target.GetType(); t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(flags))
				{
					if (m.Name != call.methodName)
						continue;
					ParameterInfo[] ps = m.GetParameters();
					if (!call.hasArgument && ps.Length == 0)
						return m;
					if (call.hasArgument && ps.Length == 1 && (call.argument == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(call.argument)))
						return m;
				}
			}
			return null;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddCall(call); }

		public void Invoke()
		{
			foreach (Delegate call in InvokePersistent())
				((UnityAction)call)();
		}
	}
}
