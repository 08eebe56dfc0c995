/*
 * Declares a graph type whose nodes are MySystemNode. The graph's start, update, stop and pause
 * hooks do nothing. Its node accepts any number of connections, links outward through
 * ConditionalConnection, and reports Success on execute without using the agent or blackboard.
 */
using UnityEngine;

namespace LegacyNodeCanvas.MySystem
{
    public class MySystem : Graph
    {
        /// <summary>
        /// Tells the graph framework which node type this graph is built from.
        /// </summary>
        public override System.Type baseNodeType
        {
            get { return typeof(MySystemNode); }
        }
        
        protected override void OnGraphStarted() 
        {

        }

        protected override void OnGraphUpdate() 
        {

        }

        protected override void OnGraphStoped() 
        { 

        }

        protected override void OnGraphPaused() 
        { 

        }
    }

    [Description("This is my node..")]
    [Icon("Some Icon in an 'Editor/Resources' folder")]
    [Category("Some Category")]
    [Name ("My Node")]
    public class MySystemNode : Node
    {
        /// <summary>
        /// Both connection limits return -1 rather than a count.
        /// </summary>
        public override int maxInConnections{ get {return -1;} }
        public override int maxOutConnections{ get {return -1;} }

        public override System.Type outConnectionType{ get { return typeof(ConditionalConnection); } }

        protected override Status OnExecute(Component agent, Blackboard blackboard)
        {
            // Success is returned every time; the node does no work.
            return Status.Success;
        }

        protected override void OnReset() {}

        public override void OnChildConnected(int portIndex){}
        public override void OnChildDisconnected(int portIndex){}

        public override void OnGraphStarted(){}
        public override void OnGraphPaused(){}
        public override void OnGraphStoped(){}
    }
}
