// Stand-in for the Tapjoy plugin's TapjoyRuntimeCallbacks: the base that the game's callback sample
// overrides, and that the plugin would ask for the Fyber user id.
namespace TapjoyUnity
{
	public abstract class TapjoyRuntimeCallbacks
	{
		public abstract string GetFyberUserId ();
	}
}
