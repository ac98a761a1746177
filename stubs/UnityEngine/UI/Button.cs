// Stand-in for the Unity engine (UnityEngine.UI): Button calls onClick when clicked while active and interactable.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : Selectable, IPointerClickHandler
	{
		[System.Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[field: SerializeField] public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable())
			{
				onClick.Invoke();
			}
		}
	}
}
