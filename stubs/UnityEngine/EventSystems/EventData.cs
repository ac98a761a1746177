// Stand-in for the Unity engine (UnityEngine.EventSystems): event data handed to the pointer handlers.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem)
			: base(eventSystem)
		{
		}
	}
}
