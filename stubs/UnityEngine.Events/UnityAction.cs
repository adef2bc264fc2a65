// Stand-in for Unity's engine (UnityEngine.Events.UnityAction): the callback delegates UnityEvent and the scripts pass around.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
