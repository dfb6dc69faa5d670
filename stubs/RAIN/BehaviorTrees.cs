// Stands in for the RAIN behaviour-tree library's bases: Action (with ActionResult), Agent, BTNode and BTDecoratorNode.
namespace RAIN.Action {
	using RAIN.Core;

	public class Action {
		public enum ActionResult { SUCCESS, FAILURE, RUNNING }

		public virtual ActionResult Start(Agent agent, float deltaTime) { return ActionResult.SUCCESS; }
		public virtual ActionResult Execute(Agent agent, float deltaTime) { return ActionResult.SUCCESS; }
		public virtual ActionResult Stop(Agent agent, float deltaTime) { return ActionResult.SUCCESS; }
	}
}

namespace RAIN.Core {
	public class Agent {
	}
}

namespace RAIN.BehaviorTrees {
	using System.Collections.Generic;
	using RAIN.Belief;
	using RAIN.Core;

	public class BTNode : RAIN.Action.Action {
		public const string NODETYPE = "node";
		public string name;
		protected List<BTNode> _children = new List<BTNode>();
		private ActionContext context;

		public BTNode(string nodeName) { name = nodeName; }

		// The tree sets the context on its root before Start; it reaches every child, now and added later.
		public ActionContext actionContext {
			get { return context; }
			set { context = value; foreach (BTNode child in _children) child.actionContext = value; }
		}

		public void AddChild(BTNode child) { _children.Add(child); child.actionContext = context; }
	}

	public class BTDecoratorNode : BTNode {
		public BTDecoratorNode(BTNode child) : base(null) { AddChild(child); }

		public override ActionResult Start(Agent agent, float deltaTime) { return _children[0].Start(agent, deltaTime); }
		public override ActionResult Execute(Agent agent, float deltaTime) { return _children[0].Execute(agent, deltaTime); }
		public override ActionResult Stop(Agent agent, float deltaTime) { return _children[0].Stop(agent, deltaTime); }
	}
}
