// Stand-in for Unity's engine (UnityEngine.EventSystems.UIBehaviour): the base of the UI components, a MonoBehaviour.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
	}
}
