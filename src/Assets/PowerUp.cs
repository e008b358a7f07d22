/*
 * Drives a collectible that is pooled and reused; it shows particles and a trail only while
 * active. It parks itself in the gamepool when it falls behind the player, at GAMEOVER, or when
 * collected through CallDestroy.
 */
using UnityEngine;

public class PowerUp : GameElement
{
    public ParticleSystem system;
    public TrailRenderer trail;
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
                // Emission and trail are switched back on every active GAME frame, undoing what
                // Deactivate turned off.
                if (system) system.enableEmission=true;
                if (trail) trail.enabled = true;
                if (transform.position.z < Player.Instance.transform.position.z + LevelManager.disablerPoint)
                {
                    Deactivate();
                    return;
                }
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
        // The effects are switched off before the jump to gamepool, so the trail does not draw a
        // streak across the move.
        if (system) system.enableEmission = false;
        if (trail) trail.enabled = false;
        transform.position = gamepool;
    }

    public override void CallDestroy()
    {
        Deactivate();
    }
}
