// Stand-in for the Unity engine (UnityEngine.EventSystems): EventSystem keeps the selected object; no input is routed.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		private static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

		public GameObject currentSelectedGameObject { get; private set; }

		// The first enabled EventSystem.
		public static EventSystem current
		{
			get
			{
				enabledSystems.RemoveAll(system => system == null);
				return enabledSystems.Count > 0 ? enabledSystems[0] : null;
			}
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			enabledSystems.Add(this);
		}

		protected override void OnDisable()
		{
			enabledSystems.Remove(this);
			base.OnDisable();
		}
	}
}
