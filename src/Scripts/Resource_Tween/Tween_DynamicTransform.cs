/*
 * Moves, resizes and rotates a UI element at speeds that change by constant accelerations,
 * stopping after a fixed time. It changes only Position, Size and Rotation and does not call
 * Calcule itself.
 */
using UnityEngine;

public sealed class Tween_DynamicTransform : Tween
{
	private Vector2 positionSpeed;
	private Vector2 positionAcceleration;
	private Vector2 sizeSpeed;
	private Vector2 sizeAcceleration;
	private Vector3 rotationSpeed;
	private Vector3 rotationAcceleration;
	private float TTL;

	public Tween_DynamicTransform(UIAutoBase targetObject, Vector2 posSpeed, Vector2 posAccel, Vector2 sizeSpd, Vector2 sizeAccel, Vector3 rotSpeed, Vector3 rotAccel, float tweenTime)
		: base(targetObject)
	{
		positionSpeed = posSpeed;
		positionAcceleration = posAccel;
		sizeSpeed = sizeSpd;
		sizeAcceleration = sizeAccel;
		rotationSpeed = rotSpeed;
		rotationAcceleration = rotAccel;
		TTL = tweenTime;
	}

	public override void Update()
	{
		// Each value moves with the speed from before this frame's acceleration: speed 10,
		// acceleration 20 and dt 0.1 add 1 to the position and leave the speed at 12.
		ui_object.Position += positionSpeed * Time.deltaTime;
		positionSpeed += positionAcceleration * Time.deltaTime;
		ui_object.Size += sizeSpeed * Time.deltaTime;
		sizeSpeed += sizeAcceleration * Time.deltaTime;
		ui_object.Rotation += rotationSpeed * Time.deltaTime;
		rotationSpeed += rotationAcceleration * Time.deltaTime;
		TTL -= Time.deltaTime;
		// Completion is checked after the frame's motion, so the last frame can run past tweenTime
		// by part of a frame.
		if (TTL <= 0.0f) isCompleted = true;
	}
}
