/*
 * Abstract per-frame animation bound to one target element, with looping, reversal, reflection,
 * completion and activity flags.
 */
using UnityEngine;

public abstract class Tween {
	public bool isLooped;
	public bool isReversed;
	public bool isReflected;
	public bool isCompleted;
	public bool isActive = true;
	public UIAutoBase ui_object;

	public Tween(UIAutoBase targetObject) {
		ui_object = targetObject;
	}

	public abstract void Update ();
}
