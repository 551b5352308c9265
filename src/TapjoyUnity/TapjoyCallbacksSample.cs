using System;
using UnityEngine;

namespace TapjoyUnity
{
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        /// <summary>
        /// Example override to <see cref="TapjoyRuntimeCallbacks.GetFyberUserId"/>
        /// returning empty string, which is the default anyway.
        /// </summary>
        public override string GetFyberUserId()
        {
            // Returns an empty string, which the summary notes is the default.
            return String.Empty;
        }
    }
}
