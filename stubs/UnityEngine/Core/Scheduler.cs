// Stand-in for the Unity engine (UnityEngine): runs coroutines and Invoke timers at their places in the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Scheduler
	{
		internal enum Phase
		{
			FixedUpdate,
			Update,
			EndOfFrame
		}

		private class InvokeTimer
		{
			public MonoBehaviour owner;
			public string methodName;
			public double time;
			public float repeatRate;
			public bool cancelled;
		}

		private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static readonly List<InvokeTimer> s_Invokes = new List<InvokeTimer>();
		private static Phase s_Phase = Phase.Update;

		internal static void Clear()
		{
			s_Coroutines.Clear();
			s_Invokes.Clear();
		}

		// Runs the routine up to its first yield at once, as Unity does.
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			// A null routine gives null here, unlike Unity, which throws a NullReferenceException.
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine();
			coroutine.owner = owner;
			coroutine.routine = routine;
			coroutine.methodName = methodName;
			s_Coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine coroutine in s_Coroutines)
			{
				if (ReferenceEquals(coroutine.owner, owner) && !coroutine.done && which(coroutine))
					coroutine.done = true;
			}
		}

		private static void Advance(Coroutine coroutine)
		{
			bool more;
			try
			{
				more = coroutine.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (coroutine.done)
				return;
			if (!more)
			{
				coroutine.done = true;
				Coroutine parent = coroutine.waitingParent;
				if (parent != null && !parent.done && parent.waitingFor == coroutine)
					Advance(parent);
				return;
			}
			Wait(coroutine, coroutine.routine.Current);
		}

		private static void Wait(Coroutine coroutine, object value)
		{
			coroutine.waitingFor = value;
			coroutine.resumeFrame = Time.frameCount + 1;
			if (value is WaitForSeconds)
			{
				coroutine.resumeTime = Time.s_Time + ((WaitForSeconds)value).seconds;
			}
			else if (value is WaitForEndOfFrame && s_Phase != Phase.EndOfFrame)
			{
				coroutine.resumeFrame = Time.frameCount;
			}
			else if (value is IEnumerator && !(value is CustomYieldInstruction))
			{
				Coroutine child = Start(coroutine.owner, (IEnumerator)value, null);
				coroutine.waitingFor = child;
				if (child != null && !child.done)
					child.waitingParent = coroutine;
			}
			else if (value is Coroutine && !((Coroutine)value).done)
			{
				((Coroutine)value).waitingParent = coroutine;
			}
		}

		private static bool Ready(Coroutine coroutine, Phase phase)
		{
			object waitingFor = coroutine.waitingFor;
			if (waitingFor is WaitForFixedUpdate)
				return phase == Phase.FixedUpdate;
			if (waitingFor is WaitForEndOfFrame)
				return phase == Phase.EndOfFrame && Time.frameCount >= coroutine.resumeFrame;
			if (phase != Phase.Update)
				return false;
			if (waitingFor is Coroutine)
				return ((Coroutine)waitingFor).done;
			if (waitingFor is WaitForSeconds)
				return Time.s_Time + 1e-5 >= coroutine.resumeTime;
			if (waitingFor is CustomYieldInstruction)
				return Time.frameCount >= coroutine.resumeFrame && !((CustomYieldInstruction)waitingFor).keepWaiting;
			return Time.frameCount >= coroutine.resumeFrame;
		}

		internal static void Run(Phase phase)
		{
			s_Phase = phase;
			foreach (Coroutine coroutine in s_Coroutines.ToArray())
			{
				if (coroutine.done)
					continue;
				if (coroutine.owner == null)
					coroutine.done = true;
				else if (Ready(coroutine, phase))
					Advance(coroutine);
			}
			s_Coroutines.RemoveAll(coroutine => coroutine.done);
			s_Phase = Phase.Update;
		}

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			InvokeTimer timer = new InvokeTimer();
			timer.owner = owner;
			timer.methodName = methodName;
			timer.time = Time.s_Time + time;
			timer.repeatRate = repeatRate;
			s_Invokes.Add(timer);
		}

		internal static void CancelInvokes(MonoBehaviour owner, string methodName)
		{
			foreach (InvokeTimer timer in s_Invokes)
			{
				if (ReferenceEquals(timer.owner, owner) && (methodName == null || timer.methodName == methodName))
					timer.cancelled = true;
			}
		}

		// Each due timer fires once per frame, in scaled time.
		internal static void RunInvokes()
		{
			foreach (InvokeTimer timer in s_Invokes.ToArray())
			{
				if (timer.cancelled || Time.s_Time + 1e-5 < timer.time)
					continue;
				if (timer.owner == null)
				{
					timer.cancelled = true;
					continue;
				}
				if (timer.repeatRate > 0f)
					timer.time += timer.repeatRate;
				else
					timer.cancelled = true;
				if (!EngineHost.HasMethod(timer.owner, timer.methodName))
					Debug.LogError("Trying to Invoke method: " + timer.owner.GetType().Name + "." + timer.methodName + " couldn't be called.");
				else
					EngineHost.Call(timer.owner, timer.methodName, null);
			}
			s_Invokes.RemoveAll(timer => timer.cancelled);
		}
	}
}
