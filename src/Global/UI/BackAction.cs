/*
 * Holds one global back handler: Set replaces any earlier handler, and Call invokes it or does
 * nothing when none is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Global.UI
{
    public static class BackAction
    {
        private static Action onBack;

        public static void Set(Action action)
        {
            // Passing null clears the handler.
            onBack = action;
        }

        public static void Call()
        {
            if (onBack != null)
            {
                onBack();
            }
        }
    }
}
