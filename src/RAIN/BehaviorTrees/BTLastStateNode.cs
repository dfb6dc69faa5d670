namespace RAIN.BehaviorTrees {
  #region NAMESPACES

  using System;

  using RAIN.Action;
  using RAIN.Core;

  #endregion

  /// <summary>
  /// Action which records the execution state of its child, returning it and keeping a copy for itself to access
  /// </summary>
  public class BTLastStateNode : BTDecoratorNode {
    #region FIELDS

    /// <summary>
    /// The action type constant.
    /// </summary>
    public new const string NODETYPE = "laststate";
    /// <summary>
    /// The last execution state which may be accessed by the node or other nodes within the
    /// last state node's bounds.
    /// </summary>
    public ActionResult lastState;

    #endregion

    #region CONSTRUCTION

    /// <summary>
    /// Creates a node that accepts a child node and holds onto the last state of the child for access
    /// elsewhere within the action, using this node.
    /// </summary>
    /// <param name='child'>
    /// The child node.
    /// </param>
    public BTLastStateNode(BTNode child)
      : base(child) { }

    #endregion

    #region ACTION OVERRIDES

    /// <summary>
    /// Stores the result of the start call
    /// to the class variable lastState.
    /// </summary>
    /// <returns>
    /// The action's ActionResult.
    /// </returns>
    /// <param name="agent">
    /// The owning action set's RAIN.Core.Agent.
    /// </param> 
    /// <param name="deltaTime">
    /// The amount of time which has passed since the last call or update.
    /// </param> 

    public override ActionResult Start(Agent agent, float deltaTime) {      
      // Start, Execute and Stop each overwrite lastState, so the value shows only the most recent
      // of these calls. After Stop, it holds the decorator's Stop result, not the child's last
      // Execute result.
      lastState = base.Start(agent, deltaTime);
      return lastState;
    }

    /// <summary>
    /// The child's result is passed through unchanged. lastState is only a copy kept for other
    /// nodes within this node's bounds to read.
    /// </summary>
    public override ActionResult Execute(Agent agent, float deltaTime) {
      lastState = base.Execute(agent, deltaTime);
      return lastState;
    }

    public override ActionResult Stop(Agent agent, float deltaTime) {
      lastState = base.Stop(agent, deltaTime);
      return lastState;
    }

    #endregion
  }
}
