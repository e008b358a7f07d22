/*
 * Drives a static obstacle that is pooled and reused. It waits at the off-screen gamepool until
 * Activate places it, and while the level is in GAME it moves only under gravity through its
 * CharacterController. It parks itself back in the pool when it falls behind the player or when
 * the level reaches GAMEOVER.
 */
using UnityEngine;

public class Blockers : GameElement
{
    public CharacterController controller;
    private Vector3 linearVector;

    private void Start()
    {
        Deactivate();
    }

    private void Update()
    {
        if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
        {
            if (isActive)
            {
                // Recycles the blocker once its z is below the player's z shifted by
                // LevelManager.disablerPoint; the return skips the gravity move for that frame.
                if (transform.position.z < Player.Instance.transform.position.z + LevelManager.disablerPoint)
                {
                    Deactivate();
                    return;
                }

                linearVector = Vector3.zero;
                // Only y is set, so the blocker settles under gravity but never travels along z.
                linearVector.y += Physics.gravity.y * Time.deltaTime;
                controller.Move(linearVector);
            }
        }
        else if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER)
        {
            Deactivate();
        }
    }

    public override void SetSpeed(float speed)
    {
    }

    public override void Activate(Vector3 position)
    {
        transform.position = position;
        isActive = true;
    }

    public override void Deactivate()
    {
        isActive = false;
        transform.position = gamepool;
    }

    public override void CallDestroy()
    {
    }
}
