/*
 * Do and DoOnError each return an IObservable<T>, so handlers can be chained before Run.
 */
using System;

namespace PseudoRx
{
	/// <summary>
	/// 値とエラーを流す側。Subject が実装する。
	/// </summary>
	public interface IObservable<T>
	{
		void Run();
		IObservable<T> Do(Action<T> onNext);
		IObservable<T> DoOnError(Action<Exception> onError);
	}
}
