// Stand-in for the Unity engine: UnityEngine.Assertions.Assert, raising on failure as Unity does by default.
using System;
using System.Collections.Generic;

namespace UnityEngine.Assertions
{
    public class AssertionException : Exception
    {
        public AssertionException(string message, string userMessage) : base(userMessage != null ? message + "\n" + userMessage : message) { }
    }
}
