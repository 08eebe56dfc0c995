// Replacement for the NodeCanvas plug-in: namespaces that the scripts import but take no names from.
namespace NodeCanvas.Actions { }
namespace NodeCanvas.Tasks.Actions { }
namespace NodeCanvas.Variables { }
namespace LegacyNodeCanvas.Tasks.Actions { }
namespace DecisionTree.Core { }
