/*
 * Drives an oncoming vehicle that is pooled and reused. Each GAME frame it moves forward in z and
 * down under gravity through its CharacterController, and spins its wheel objects unless the level
 * is in SKID mode. It returns to the gamepool when it falls behind the player or when the level
 * reaches GAMEOVER. CallDestroy swaps it for a spawned RagCar copy before parking it.
 */
using UnityEngine;

public class Enemy : GameElement
{
    public CharacterController controller;

    public enum WheelRotator
    {
        X,
        Y,
        Z
    }
    public float speedAcceleration;
    public GameObject RagCar;

    private Vector3 linearVector;
    public WheelRotator wheelDirection;
    /// <summary>
    /// Null entries are allowed; the wheel loop skips them.
    /// </summary>
    public GameObject[] F_Wheels = new GameObject[2];
    private Vector3 wheelSpeed;
    public float wheelAcceleration = 10;
    /// <summary>
    /// Not read or written by anything in this class.
    /// </summary>
    private float wheelAccelerationpreserver;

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
                if (transform.position.z < Player.Instance.transform.position.z + LevelManager.disablerPoint)
                {
                    Deactivate();
                    return;
                }

                linearVector = Vector3.zero;
                // Per-frame forward step, scaled by 1.2: with speedAcceleration 5 at 0.02 s per
                // frame this is 5 × 0.02 × 1.2 = 0.12 units.
                linearVector.z += speedAcceleration * Time.deltaTime * 1.2f;
                linearVector.y += Physics.gravity.y * Time.deltaTime;
                controller.Move(linearVector);

                if (LevelManager.Instance.levelmode != LevelManager.LevelMode.SKID)
                {
                    // Builds a rotation that is non-zero only on the chosen axis: with
                    // wheelAcceleration 10 at 0.02 s per frame, the wheels turn 10 × 100 × 0.02 =
                    // 20 degrees this frame about that local axis.
                    wheelSpeed = new Vector3((wheelDirection == WheelRotator.X) ? wheelAcceleration * 100 * Time.deltaTime : 0, (wheelDirection == WheelRotator.Y) ? wheelAcceleration * 100 * Time.deltaTime : 0, (wheelDirection == WheelRotator.Z) ? wheelAcceleration * 100 * Time.deltaTime : 0);
                    foreach (GameObject wheel in F_Wheels)
                        if (wheel)
                            wheel.transform.Rotate(wheelSpeed, Space.Self);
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
        transform.position = gamepool;
    }

    public override void CallDestroy()
    {

        // Spawns the RagCar prefab at this enemy's current pose and passes two fixed vectors to
        // its RagDestruction.SetVelocity, then moves this enemy back to the pool so it can be
        // reused.
        var newRagCar = Instantiate(RagCar, transform.position, transform.rotation) as GameObject;
        RagDestruction ragScript = newRagCar.GetComponent<RagDestruction>();
        ragScript.SetVelocity(new Vector3(0.3f, -0.5f, 20), new Vector3(-1f, 0.5f, -3));
        Deactivate();
    }
}
