/*
 * Plays its tweens one after another, updating only the head of the queue, so the next tween
 * starts on the following call and this one completes on the first call after the queue is empty.
 */
using System.Collections.Generic;

public sealed class Tween_ComplexTween : Tween
{
	private Queue<Tween> tweenQueue;
	public Tween_ComplexTween(UIAutoBase targetObject, List<Tween> tweens)
	: base(targetObject)
	{
		tweenQueue = new Queue<Tween>(tweens);
	}

	public override void Update()
	{
		if (tweenQueue.Count > 0)
		{
			tweenQueue.Peek().Update();
			if (tweenQueue.Peek().isCompleted) tweenQueue.Dequeue();
		}
		else isCompleted = true;
	}
}
