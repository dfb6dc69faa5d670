// Stand-in for Unity's MonoBehaviour: coroutines, Invoke and the old component shortcuts, run by the stand-in's frame loop (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly IEnumerator routine;
		internal readonly MonoBehaviour owner;
		internal float resumeAt = float.MinValue;
		internal Coroutine waitingFor;
		internal bool done;
		internal string methodName;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		/// <summary>Runs the routine to its next yield; true while it goes on. An exception is logged and ends it.</summary>
		internal bool Step()
		{
			if (done) return false;
			try { if (!routine.MoveNext()) { done = true; return false; } }
			catch (Exception e) { Debug.LogException(e); done = true; return false; }
			object y = routine.Current;
			waitingFor = y as Coroutine;
			// Only WaitForSeconds and a Coroutine delay the resume here; WaitForFixedUpdate,
			// WaitForEndOfFrame or any other yielded value leaves the routine ready at once,
			// unlike Unity, which waits for the next physics step or the end of the frame.
			resumeAt = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : float.MinValue;
			return true;
		}
		internal bool Ready { get { return (waitingFor == null || waitingFor.done) && Time.time >= resumeAt; } }
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			if (co.Step()) coroutines.Add(co);
			return co;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var routine = (IEnumerator)Engine.Call(this, methodName, value);
			var co = new Coroutine(this, routine) { methodName = methodName };
			if (co.Step()) coroutines.Add(co);
			return co;
		}
		public void StopCoroutine(string methodName)
		{
			foreach (var co in coroutines.Where(c => c.methodName == methodName)) co.done = true;
		}
		public void StopCoroutine(IEnumerator routine) { foreach (var co in coroutines.Where(c => c.routine == routine)) co.done = true; }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() { foreach (var co in coroutines) co.done = true; coroutines.Clear(); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Engine.Invocation { method = methodName, at = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking(string methodName) { return invokes.Any(i => i.method == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
