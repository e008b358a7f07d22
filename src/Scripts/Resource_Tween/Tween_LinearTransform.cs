/*
 * Moves, resizes and rotates a UI element by interpolating linearly between begin and end values,
 * driven by a progress value from 0 to 1 that advances with frame time. It can run once, loop back
 * to the start, or reflect back and forth by flipping isReversed. Each frame applies the values
 * and calls Calcule before advancing the progress.
 */
using UnityEngine;

public sealed class Tween_LinearTransform : Tween
{
	private Vector2 beginPosition;
	private Vector2 endPosition;
	private Vector2 beginSize;
	private Vector2 endSize;
	private Vector3 beginRotation;
	private Vector3 endRotation;
	private float stepRate;
	private float totalStep;

	public Tween_LinearTransform(UIAutoBase targetObject, Vector2 positionBegin, Vector2 positionEnd, Vector2 sizeBegin, Vector2 sizeEnd, Vector3 rotationBegin, Vector3 rotationEnd, float tweenTime)
		: base(targetObject)
	{
		beginPosition = positionBegin;
		endPosition = positionEnd;
		beginSize = sizeBegin;
		endSize = sizeEnd;
		beginRotation = rotationBegin;
		endRotation = rotationEnd;
		// Progress per second: a 2-second tween gives 0.5, about 0.0083 per frame at 60 frames per
		// second. totalStep starts at 0.
		stepRate = (1.0f / tweenTime);
	}
	public Tween_LinearTransform(UIAutoBase targetObject, Vector2 targetPosition, Vector2 targetSize, Vector3 targetRotation, float tweenTime)
		: base(targetObject)
	{
		// The start values are taken when this constructor runs, not when the tween first updates.
		beginPosition = targetObject.Position;
		endPosition = targetPosition;
		beginSize = targetObject.Size;
		endSize = targetSize;
		beginRotation = targetObject.Rotation;
		endRotation = targetRotation;
		stepRate = (1.0f / tweenTime);
	}

	public override void Update()
	{
		if (isActive && !isCompleted)
		{
			if (isReversed)
			{
				ui_object.Rotation = Vector3.Lerp(beginRotation, endRotation, totalStep);
				ui_object.Size = Vector2.Lerp(beginSize, endSize, totalStep);
				ui_object.Position = Vector2.Lerp(beginPosition, endPosition, totalStep);
				ui_object.Calcule();
				totalStep -= stepRate * Time.deltaTime;
				// The reversed branch counts down to 0; a reflected loop pins the progress at 0
				// and turns forward again, and a plain loop jumps back to 1.
				if (totalStep <= 0.0f)
				{
					if (isLooped)
					{
						if (isReflected)
						{
							totalStep = 0.0f;
							isReversed = !isReversed;
						}
						else totalStep = 1.0f;
					}
					else
					{
						isCompleted = true;
					}
				}
			}
			else
			{
				ui_object.Rotation = Vector3.Lerp(beginRotation, endRotation, totalStep);
				ui_object.Size = Vector2.Lerp(beginSize, endSize, totalStep);
				ui_object.Position = Vector2.Lerp(beginPosition, endPosition, totalStep);
				ui_object.Calcule();
				totalStep += stepRate * Time.deltaTime;
				// Past 1, a reflected loop pins the progress at 1 and runs backward, a plain loop
				// restarts at 0, and otherwise the tween completes.
				if (totalStep >= 1.0f)
				{
					if (isLooped)
					{
						if (isReflected)
						{
							totalStep = 1.0f;
							isReversed = !isReversed;
						}
						else totalStep = 0.0f;
					}
					else
					{
						isCompleted = true;
					}
				}
			}
		}
	}
}
