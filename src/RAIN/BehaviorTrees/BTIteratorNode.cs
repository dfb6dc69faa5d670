namespace RAIN.BehaviorTrees {
#region NAMESPACES

  using System;

  using UnityEngine;

  using RAIN.Action;
  using RAIN.Belief;
  using RAIN.Core;

#endregion

  /// <summary>
  /// Runs all children in order as one pass and repeats the pass workingCount times. A child that
  /// fails stops the node, and a child that is still running leaves it paused at that child.
  /// </summary>
  public class BTIteratorNode : BTNode {

    #region BTNode AS ACTION

    public new const string NODETYPE = "iterator";

    #endregion

    public Expression countInitializer;

    private int workingCount;
    /// <summary>
    /// Index of the child being run, or -1 when the next call must begin a new pass at child 0.
    /// </summary>
    private int executingChild = -1;

    /// <summary>
    /// Creates an iterator node with the given name.
    /// </summary>
    /// <param name='nodeName'>
    /// The name which other actions and serialization will use to identify
    /// </param>
    public BTIteratorNode (string nodeName) : base (nodeName) {
    }

    public void SetExpression ( string expression ) {
      countInitializer = ExpressionParser.Parse(expression);
    }

    /// <summary>
    /// Asks this action to start up and prepare for execution by an agent.  The iteration count
    /// is evaluated from the count initializer within the action context.
    /// </summary>
    /// <param name='agent'>
    /// The agent executing the action
    /// </param>
    /// <param name="deltaTime">The amount of time which has passed since the last call to Update</param>
    public override ActionResult Start(Agent agent, float deltaTime) {  
      
      if (countInitializer == null) {
        return ActionResult.FAILURE;
      }

      if (actionContext == null) {
        return ActionResult.FAILURE;
      }
      
      executingChild = -1;

      // The cast truncates toward zero, so 2.9 gives 2 passes. A count of zero or less still runs
      // one full pass, because the check comes after the decrement.
      workingCount = (int)countInitializer.Evaluate(deltaTime,actionContext);
      
      return ActionResult.SUCCESS;
    }

    /// <summary>
    /// Runs the children in order, repeating the sequence until the iteration count is used up.
    /// </summary>
    /// <returns>
    /// The execution result (RUNNING, SUCCESS, FAIL).  RUNNING indicates the action is still
    /// being executed and has more to do before it knows if it was successful or not.  SUCCESS
    /// and FAIL indicate that the action has completed and should have Stop called.
    /// </returns>
    /// <param name="agent">The agent executing the action</param>
    /// <param name="deltaTime">The amount of time which has passed since the last call to Update</param>
    public override ActionResult Execute(Agent agent, float deltaTime) {
      
      ActionResult result = ActionResult.FAILURE;
      
      // return success immediately if nothing to do
      if (_children.Count == 0) {

        return ActionResult.SUCCESS;
        
      }
      
      // resume/execute the current child
      for (int c = executingChild; (c < _children.Count); c++) {
      
        // start-up the current child  
        if (executingChild < 0) {
          // A pass is starting, so begin at the first child whatever executingChild held.
          c = 0;
        }

        // Only children reached for the first time are started. A child resumed after RUNNING
        // keeps its state and is not started again.
        if (c > executingChild) {

          _children[c].Start(agent, deltaTime);

        } 

        executingChild = c;
        
        result = _children[c].Execute(agent, deltaTime);

        if (result != ActionResult.RUNNING) {

          // A child is stopped once it finishes. A running child stays live so that a later
          // Execute or Stop can reach it.
          _children[c].Stop(agent, deltaTime);

        }
        
        if (result != ActionResult.SUCCESS) {
          
          break; 
        }
      
      }
      // evaluate the results of the children
      if (result == ActionResult.SUCCESS) {

        // One full pass has finished. With workingCount 3, the first two passes return RUNNING and
        // the third returns SUCCESS.
        workingCount--;

        if (workingCount <= 0) {    
          
          executingChild = -1; // the last child was stopped above, so Stop must not stop it again
          return ActionResult.SUCCESS; // stop condition hit
        }

        else {
          
          // Returning RUNNING here, instead of looping again, gives each pass at least its own
          // Execute call.
          executingChild = -1; // resets for next loop
        
          return ActionResult.RUNNING;
        }        
 
      }              
      
      else {
        
        if (result != ActionResult.RUNNING) {
          
          // On failure the finished child was already stopped, so clearing the index keeps Stop
          // from stopping it twice.
          executingChild = -1;         
        }
        
        return result;  
      }
        
    }
    
    /// <summary>
    /// Asks the action instance to shut down and clean up after itself when a node in the tree
    /// or another action deliberately interrupts it or when it simply finishes execution.
    /// </summary>
    /// <returns>
    /// SUCCESS
    /// </returns>
    /// <param name="agent">The agent executing the action</param>
    /// <param name="deltaTime">The amount of time which has passed since the last call to Update</param>
    public override ActionResult Stop(Agent agent, float deltaTime) {

      if (executingChild >= 0) {
        // This stops the child at executingChild and every later child, even those never started.
        for (int c = executingChild; (c < _children.Count); c++) {
         
          _children[c].Stop(agent, deltaTime); 
        
        } 
      }  
      
      executingChild = -1;
      
      workingCount = 0;
      
      return ActionResult.SUCCESS;
      
    }

  }





}
