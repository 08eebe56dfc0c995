/*
 * Defines a connection placeholder that keeps a missing type name and a recovery state as
 * serialized properties. Also defines a component that stores a serialized graph string with
 * object references.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NodeCanvas.Framework.Internal{
	using ParadoxNotion.Design;
	using ParadoxNotion.Serialization;
	using ParadoxNotion.Serialization.FullSerializer;

	[DoNotList]
	public sealed class MissingConnection : Connection, IMissingRecoverable{

		[fsProperty] public string missingType {get; set;}
		[fsProperty] public string recoveryState {get; set;}
	}

	public class VersionUpdateProxyGraph : MonoBehaviour {
		public string _serializedGraph;
		public List<Object> _objectReferences;

		public void GetSerializationData(out string json, out List<Object> references){
			json = _serializedGraph;
			// Hands back a new list copied from the stored references, or null when none are set,
			// so callers can change it without touching the stored list.
			references = _objectReferences == null? null : new List<Object>(_objectReferences);
		}
	}
}
