using UnityEngine;
using TapjoyUnity;

namespace TapjoyUnity
{
    /// <summary>
    /// Overrides the runtime-callback hook so the user id it supplies is always empty.
    /// </summary>
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        #region Fyber

        public override string GetFyberUserId ()
        {
            return string.Empty;
        }
        #endregion
    }
}
