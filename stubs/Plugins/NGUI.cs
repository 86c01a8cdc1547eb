// Stand-in for NGUI, the menus' UI plugin: only the members the game's scripts call, written from their
// callers. Widgets keep what the host's `show` prints; nothing is drawn.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public float fillAmount = 1;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIButton : MonoBehaviour
{
	public string normalSprite, hoverSprite, pressedSprite;
}

public class UIImageButton : MonoBehaviour
{
	public string normalSprite, hoverSprite, pressedSprite;
}

public class UIPanel : MonoBehaviour
{
	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }
}

public class UIScrollView : MonoBehaviour
{
	public bool canMoveHorizontally, canMoveVertically;
}

/// Moves a panel's local position toward a target over frames, faster with more strength.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength;

	public static SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPanel spring = go.GetComponent<SpringPanel> () ?? go.AddComponent<SpringPanel> ();
		spring.target = pos;
		spring.strength = strength;
		spring.enabled = true;
		return spring;
	}

	void Update ()
	{
		Vector3 offset = target - transform.localPosition;
		transform.localPosition += offset * System.Math.Min (1, strength * Time.unscaledDeltaTime);
		if (offset.magnitude < 0.001f) {
			transform.localPosition = target;
			enabled = false;
		}
	}
}

public static class NGUITools
{
	public static T FindInParents<T> (GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent) {
			T found = t.GetComponent<T> ();
			if (found != null) return found;
		}
		return null;
	}
}
