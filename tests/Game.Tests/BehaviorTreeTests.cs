/*
 * Tests for the behaviour-tree iterator and last-state nodes. Each test drives the node with
 * scripted Step children that count their Start and Stop calls. The node is called Start, then
 * Execute, then Stop, as a tree runner would call it. Each test checks the returned results and
 * how many times each child was started and stopped. Iterator nodes come from one helper that sets
 * the count expression, adds the children and gives the node a fresh ActionContext holding n = 5.
 */
using System.Collections.Generic;
using RAIN.BehaviorTrees;
using RAIN.Belief;
using RAIN.Core;
using Xunit;
using R = RAIN.Action.Action.ActionResult;

namespace Game.Tests {
	public class BehaviorTreeTests {
		// A child that returns scripted Execute results (SUCCESS when none are left) and counts Start/Stop calls.
		class Step : BTNode {
			/// <summary>
			/// Tests read these counters to see how often the iterator started and stopped this
			/// child.
			/// </summary>
			public int starts, stops;
			/// <summary>
			/// These are the results Start and Stop return, and a test can change them per child
			/// (J51_LastState makes Start return RUNNING).
			/// </summary>
			public R start = R.SUCCESS, stop = R.SUCCESS;
			readonly Queue<R> results;
			/// <summary>
			/// The params array is queued so that successive Execute calls replay the results in
			/// the order given.
			/// </summary>
			public Step(params R[] results) : base("step") { this.results = new Queue<R>(results); }
			public override R Start(Agent agent, float deltaTime) { starts++; return start; }
			public override R Execute(Agent agent, float deltaTime) { return results.Count > 0 ? results.Dequeue() : R.SUCCESS; }
			public override R Stop(Agent agent, float deltaTime) { stops++; return stop; }
		}

		/// <summary>
		/// One Agent is shared by every test; Step ignores it.
		/// </summary>
		static readonly Agent agent = new Agent();

		/// <summary>
		/// A null count leaves the expression unset, and the tests expect Start to return FAILURE
		/// in that case.
		/// </summary>
		static BTIteratorNode Iterator(string count, params BTNode[] children) {
			BTIteratorNode it = new BTIteratorNode("it");
			if (count != null) it.SetExpression(count);
			foreach (BTNode child in children) it.AddChild(child);
			it.actionContext = new ActionContext();
			// The count expression can read n. For example, "(n + 1) / 2 - 0.1" evaluates to (5 +
			// 1) / 2 - 0.1 = 2.9.
			it.actionContext.variables["n"] = 5;
			return it;
		}

		/// <summary>
		/// Fractional counts are expected to truncate: "2.9" and the expression (which evaluates to
		/// 2.9) both give 2 passes.
		/// </summary>
		[Theory, InlineData("3", 3), InlineData("2.9", 2), InlineData("(n + 1) / 2 - 0.1", 2)]
		public void J51_Iterator_RunsOnePassPerExecute_ThenSucceeds(string count, int passes) {
			Step a = new Step(), b = new Step();
			BTIteratorNode it = Iterator(count, a, b);
			Assert.Equal(R.SUCCESS, it.Start(agent, 0));
			for (int pass = 1; pass <= passes; pass++) {
				// One Execute runs a whole pass over both children. It returns RUNNING until the
				// final pass, which returns SUCCESS.
				Assert.Equal(pass < passes ? R.RUNNING : R.SUCCESS, it.Execute(agent, 0));
				Assert.True(a.starts == pass && b.starts == pass && a.stops == pass && b.stops == pass);
			}
			it.Stop(agent, 0);
			Assert.Equal(passes, b.stops); // the finished last child is not stopped twice
		}

		[Fact]
		public void J51_Iterator_ResumesRunningChild_StopStopsItAndTheRest() {
			// Child a runs once and then succeeds. Child b stays RUNNING because its only scripted
			// result is RUNNING. Child c is never reached during Execute.
			Step a = new Step(R.RUNNING, R.SUCCESS), b = new Step(R.RUNNING), c = new Step();
			BTIteratorNode it = Iterator("1", a, b, c);
			it.Start(agent, 0);
			Assert.Equal(R.RUNNING, it.Execute(agent, 0));
			// On the second Execute, a succeeds and is stopped, then b is started and returns
			// RUNNING, so the iterator keeps RUNNING on b.
			Assert.Equal(R.RUNNING, it.Execute(agent, 0));
			Assert.True(a.starts == 1 && a.stops == 1 && b.starts == 1 && b.stops == 0 && c.starts == 0);
			it.Stop(agent, 0);
			// Stop ends the running b and also stops c, even though c was never started.
			Assert.True(a.stops == 1 && b.stops == 1 && c.stops == 1);
		}

		[Fact]
		public void J51_Iterator_FailureEmptyAndMissingCount() {
			Step a = new Step(), b = new Step(R.FAILURE);
			BTIteratorNode it = Iterator("3", a, b);
			it.Start(agent, 0);
			// A failing child ends the iterator with FAILURE on the first pass, even with passes
			// left.
			Assert.Equal(R.FAILURE, it.Execute(agent, 0));
			it.Stop(agent, 0);
			Assert.Equal(1, b.stops); // reset: Stop leaves the failed child alone
			it.Execute(agent, 0);
			Assert.Equal(2, a.starts); // and the next Execute begins a new pass at child 0

			// With no children, a pass succeeds at once.
			BTIteratorNode empty = Iterator("3");
			empty.Start(agent, 0);
			Assert.Equal(R.SUCCESS, empty.Execute(agent, 0));
			Assert.Equal(R.FAILURE, Iterator(null, new Step()).Start(agent, 0));
			BTIteratorNode noContext = Iterator("3", new Step());
			noContext.actionContext = null;
			Assert.Equal(R.FAILURE, noContext.Start(agent, 0));
		}

		[Fact]
		public void J51_LastState_KeepsChildResult() {
			// The child returns RUNNING from Start, RUNNING and then FAILURE from Execute, and
			// SUCCESS from Stop. The node is expected to copy each result into lastState.
			Step child = new Step(R.RUNNING, R.FAILURE) { start = R.RUNNING, stop = R.SUCCESS };
			BTLastStateNode node = new BTLastStateNode(child);
			Assert.Equal(R.RUNNING, node.Start(agent, 0));
			Assert.Equal(R.RUNNING, node.lastState);
			Assert.Equal(R.RUNNING, node.Execute(agent, 0));
			Assert.Equal(R.FAILURE, node.Execute(agent, 0));
			Assert.Equal(R.FAILURE, node.lastState);
			Assert.Equal(R.SUCCESS, node.Stop(agent, 0));
			Assert.Equal(R.SUCCESS, node.lastState);
			Assert.True(child.starts == 1 && child.stops == 1);
		}
	}
}
