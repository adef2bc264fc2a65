/*
 * Adds helpers over PseudoRx observables: an error handler filtered by exception type, and a Unity
 * coroutine that runs a source and waits for a value or an error.
 */
using System;
using UnityEngine;

namespace PseudoRx
{
	public static class Observable
	{
		public static IObservable<T> Catch<T,TException>(this IObservable<T> source, Action<TException> onError) where TException : System.Exception
		{
			return source.DoOnError (ex => {
				if(ex is TException) {
					onError(ex as TException);
				}
			});
		}	

		public static Coroutine StartCoroutine<T,TException>(this IObservable<T> source, MonoBehaviour runner)
		{
			return runner.StartCoroutine (CoroutineEnumerator<T>(source));
		}

		private static System.Collections.IEnumerator CoroutineEnumerator<T>(IObservable<T> source)
		{
			var next = false;
			var error = false;
			source.Do (x => next = true);
			source.DoOnError (x => error = true);
			source.Run();
			// Checks once per frame; if the source never emits and never fails, the loop never
			// ends.
			while (!next && !error) {
				yield return null;
			}
		}
	}
}
