using TapjoyUnity;
using TapjoyUnity.Internal;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class TapjoyTests
{
	[Fact]
	public void J22_InitDisablesItselfOffDevice_SampleGivesEmptyFyberUserId ()
	{
		Engine.Reset (RuntimePlatform.Android);
		TapjoyUnityInit init = new GameObject ("Tapjoy").AddComponent<TapjoyUnityInit> ();
		Assert.False (init.enabled);
		Assert.Equal ("", new TapjoyCallbacksSample ().GetFyberUserId ());
	}
}
