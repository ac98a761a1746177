// Stand-in for the Unity engine (UnityEngine): Behaviour, a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		private bool m_Enabled = true;
		// OnEnable has run and OnDisable not yet.
		internal bool live;

		public virtual bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (value)
					EngineHost.Wake(this);
				else
					EngineHost.Sleep(this);
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }

		internal bool enabledSelf
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}
	}
}
