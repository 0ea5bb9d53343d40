// Stands in for UnityEngine.MonoBehaviour and its coroutines (Coroutine, WaitForSeconds): the
// base of every game script; the engine sends it messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool onEnableSent;
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		public MonoBehaviour() { }

		internal override void EnabledChanged()
		{
			if (awoken && !destroyed) Engine.SyncEnabled(this);
		}

		// Runs the routine at once up to its first yield; the engine resumes it in later frames.
		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		internal Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("StartCoroutine: the routine is null");
			if (destroyed) return null;
			if (!Engine.Live(m_GameObject)) {
				Engine.LogError(GetType().Name + ".StartCoroutine", "Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine, methodName ?? Coroutine.NameOf(routine));
			routines.Add(co);
			Engine.coroutines.Add(co);
			Engine.Resume(co);
			return co;
		}

		// Runs the named method: as a coroutine when it returns IEnumerator, else it is simply called.
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null || m.GetParameters().Length > 0) {
				Engine.LogError(GetType().Name + ".StartCoroutine", "Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object result;
			try {
				result = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			} catch (Exception ex) {
				Engine.LogError(GetType().Name + "." + methodName, ex);
				return null;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null) return StartCoroutine(routine, methodName);
			return Coroutine.Done(this, methodName);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine; yielding one makes the caller wait until it has finished.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		internal bool finished;
		internal int resumeFrame;
		internal double resumeTime = -1;
		internal Coroutine waitingOn;
		internal Coroutine waiter;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
		}

		internal static Coroutine Done(MonoBehaviour owner, string methodName)
		{
			Coroutine co = new Coroutine(owner, null, methodName);
			co.finished = true;
			return co;
		}

		// The method name from the compiler's iterator class name, "<Init>d__3" -> "Init".
		internal static string NameOf(IEnumerator routine)
		{
			string n = routine.GetType().Name;
			int open = n.IndexOf('<'), close = n.IndexOf('>');
			return open >= 0 && close > open ? n.Substring(open + 1, close - open - 1) : n;
		}
	}
}
