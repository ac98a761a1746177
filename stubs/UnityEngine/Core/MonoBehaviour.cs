// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, the base of game scripts: Invoke by name and coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Scheduler.AddInvoke(this, methodName, time, -1f);
		}

		/// <summary>
		/// A repeatRate of zero or less makes this fire once, like Invoke; Unity throws an
		/// exception for such a rate.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Scheduler.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Scheduler.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Scheduler.CancelInvokes(this, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Scheduler.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			IEnumerator routine = EngineHost.Call(this, methodName, value) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Scheduler.Start(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Scheduler.Stop(this, routine => routine.methodName == methodName);
		}

		public void StopAllCoroutines()
		{
			Scheduler.Stop(this, running => true);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
