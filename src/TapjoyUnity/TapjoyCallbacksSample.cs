using UnityEngine;
using TapjoyUnity;
using TapjoyUnity.Internal;

namespace TapjoyUnity
{
    /// <summary>
    /// <para>Sample code for <see cref="TapjoyCallbacksSample"/> implementation</para>
    /// </summary>
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        #region Implementation sample
        /// <summary> Use this to get a user identifier from Fyber's SDK</summary>
        public override string GetFyberUserId()
        {
            return string.Empty;
        }
        #endregion
    }
}
