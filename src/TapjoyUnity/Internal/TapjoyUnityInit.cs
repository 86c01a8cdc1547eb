using UnityEngine;

namespace TapjoyUnity.Internal
{
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        #region MonoBehaviour Callbacks

        void Awake ()
        {
#if UNITY_IPHONE
            ApiBindingiOS.Install();
#elif UNITY_ANDROID
            ApiBindingAndroid.Install();
#else
            enabled = false;
#endif
        }
        #endregion
    }
}
