// Stand-in for the Unity engine (UnityEngine.UI): Selectable keeps interactable and the pointer state and hands the visual state to DoStateTransition.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
	{
		/// <summary>
		/// Lacks Unity's Selected state, so focus never changes the state here.
		/// </summary>
		protected enum SelectionState
		{
			Normal,
			Highlighted,
			Pressed,
			Disabled
		}

		[SerializeField] private bool selectableInteractable = true;
		private bool isPointerInside;
		private bool isPointerDown;

		protected SelectionState currentSelectionState { get; private set; }

		public bool interactable
		{
			get { return selectableInteractable; }
			set
			{
				if (selectableInteractable == value)
				{
					return;
				}
				selectableInteractable = value;
				UpdateSelectionState(false);
			}
		}

		protected bool IsInteractable()
		{
			if (!selectableInteractable)
			{
				return false;
			}
			foreach (CanvasGroup group in GetComponentsInParent<CanvasGroup>())
			{
				if (!group.interactable)
				{
					return false;
				}
				if (group.ignoreParentGroups)
				{
					break;
				}
			}
			return true;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			UpdateSelectionState(true);
		}

		protected override void OnDisable()
		{
			isPointerInside = false;
			isPointerDown = false;
			base.OnDisable();
		}

		/// <summary>
		/// Ignores which button is pressed; Unity reacts only to the left button.
		/// </summary>
		public virtual void OnPointerDown(PointerEventData eventData)
		{
			isPointerDown = true;
			UpdateSelectionState(false);
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			isPointerDown = false;
			UpdateSelectionState(false);
		}

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
			isPointerInside = true;
			UpdateSelectionState(false);
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
			isPointerInside = false;
			UpdateSelectionState(false);
		}

		/// <summary>
		/// Only records the state; Unity also applies the tint, sprite swap or animation.
		/// </summary>
		protected virtual void DoStateTransition(SelectionState state, bool instant)
		{
			currentSelectionState = state;
		}

		private void UpdateSelectionState(bool instant)
		{
			if (!IsActive())
			{
				return;
			}
			SelectionState state = SelectionState.Normal;
			if (!IsInteractable())
			{
				state = SelectionState.Disabled;
			}
			else if (isPointerDown && isPointerInside)
			{
				state = SelectionState.Pressed;
			}
			else if (isPointerInside)
			{
				state = SelectionState.Highlighted;
			}
			DoStateTransition(state, instant);
		}
	}
}
