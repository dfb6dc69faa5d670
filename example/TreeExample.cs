/*
 * Builds a behaviour tree whose root, a last-state node, holds an iterator over a Walk node and a
 * Wave node. The tree is ticked until the root stops returning RUNNING, and each tick's result and
 * lastState are printed.
 */
using System;
using RAIN.BehaviorTrees;
using RAIN.Belief;
using RAIN.Core;
using ActionResult = RAIN.Action.Action.ActionResult;

// `dotnet run --project example -- tree`: a last-state node over an iterator that walks (two ticks) and waves, "laps" times.
public static class TreeExample {
	class Walk : BTNode {
		int steps;
		public Walk() : base("walk") { }
		/// <summary>
		/// Resetting steps here lets each pass walk two ticks again.
		/// </summary>
		public override ActionResult Start(Agent agent, float deltaTime) { steps = 0; return ActionResult.SUCCESS; }
		public override ActionResult Execute(Agent agent, float deltaTime) {
			Console.WriteLine("  walk step " + ++steps);
			// The first Execute prints step 1 and returns RUNNING; the second prints step 2 and
			// returns SUCCESS.
			return steps < 2 ? ActionResult.RUNNING : ActionResult.SUCCESS;
		}
	}

	class Wave : BTNode {
		public Wave() : base("wave") { }
		public override ActionResult Execute(Agent agent, float deltaTime) { Console.WriteLine("  wave"); return ActionResult.SUCCESS; }
	}

	public static void Run() {
		BTIteratorNode laps = new BTIteratorNode("laps");
		// With laps set to 1.5 below, this expression gives 1.5 * 2 - 1 = 2.
		laps.SetExpression("laps * 2 - 1");
		laps.AddChild(new Walk());
		laps.AddChild(new Wave());
		BTLastStateNode root = new BTLastStateNode(laps);
		root.actionContext = new ActionContext();
		// This is the variable the iterator's expression reads.
		root.actionContext.variables["laps"] = 1.5f;
		Agent agent = new Agent();
		root.Start(agent, 0.1f);
		ActionResult result = ActionResult.RUNNING;
		for (int tick = 1; result == ActionResult.RUNNING; tick++) {
			result = root.Execute(agent, 0.1f);
			Console.WriteLine("tick " + tick + ": " + result + " (lastState " + root.lastState + ")");
		}
		root.Stop(agent, 0.1f);
	}
}
