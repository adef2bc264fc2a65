using System;

namespace PseudoRx
{
	/// <summary>
	/// 値とエラーを受け取る側。Subject が実装する。
	/// </summary>
	public interface IObserver<T>
	{
		void OnNext(T value);
		void OnError(Exception ex);
	}
}
