/*
 * Declares an attribute that may be placed only on classes. It attaches a package name and three
 * URL strings, held as plain public fields.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Connection = NodeCanvas.Framework.Connection;


namespace NodeCanvas.Framework{
    ///<summary>Assign extra info to NodeCanvas graphs</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class GraphInfoAttribute : Attribute{
        public string packageName;
        public string docsURL;
		public string resourcesURL;
        public string forumsURL;
	}
}
