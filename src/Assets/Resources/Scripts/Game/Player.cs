using UnityEngine;

/// <summary>
/// Moves the car through the CharacterController only while the level is in GAME.
/// </summary>
public class Player : MonoBehaviour 
{

	private static Player instance;
	
	public enum WheelRotator {X,Y,Z}	
	
	    /// <summary>
    /// Field that states the controller this component is controlling.
    /// </summary>
    public CharacterController controller; 
	
		public Animator animator;
		public AudioSource engineSource;
		public ParticleSystem [] systems;
			public GameObject RagCar;
			public GameObject warner_red;
					public GameObject warner_green;
			public GameObject warner_yellow;
			
		

	
	    /// <summary>
    /// The speed applied to the vehicle.
    /// </summary>
    public float velocity;

	Vector3 linearVector;
	
	//Public Wheel
	public float torqueAcceleration = 32;
	public float maxrotor = 20f;
	
	public float limit = 4.5f;
		
	/// <summary>
    /// Acceleration that is used to increment the speed of the wheel gameplay object.
    /// </summary>
    public float wheelAcceleration = 10.0f;

    /// <summary>
    /// Axis direction that the wheel should rotate.
    /// </summary>
    public WheelRotator wheelDirection;

    /// <summary>
    /// Private temporary structure to hold the calculation of the wheel rotation.
    /// </summary>
    private Vector3 wheelSpeed;
 
    /// <summary>
    /// Public array of the wheel gameplay objects.
    /// </summary>
	public GameObject[] F_Wheels = new GameObject[2];


	
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static Player Instance
	{
		get
		{
			return instance;
		}
	}
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake () 
	{
		instance = this;
		
		foreach(ParticleSystem system in systems)
		{
			system.enableEmission = false;
		}
		
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{	
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
		{
		linearVector.x = 0;			
		linearVector.z = 0;
		
		// The accelerometer takes priority; keys apply only when it reads exactly 0.
		if(InputManager.Instance.GetAccelerometer() != 0)
		{
			linearVector.x = torqueAcceleration*InputManager.Instance.GetAccelerometer();
		}
		else if(InputManager.Instance.GetRightPressed()) 
		{
			linearVector.x+=torqueAcceleration;
		} 
		else if(InputManager.Instance.GetLeftPressed()) 
		{
			linearVector.x-=torqueAcceleration;
		}
		
		// Beyond ±limit (4.5) only outward motion is blocked, so the car can still steer back. It
		// can pass the limit by one frame's step.
		if(linearVector.x>0)
		{
			if(transform.position.x>limit)
			{
				linearVector.x = 0;
			}
		}
		if(linearVector.x<0)
		{
			if(transform.position.x<-limit)
			{
				linearVector.x = 0;
			}	
		}
		
		
		// Sent before the deltaTime scaling, so keys give ±1 and tilt gives the raw reading.
		animator.SetFloat("Turn", linearVector.x / torqueAcceleration);

		linearVector.x*=Time.deltaTime;		
		if(controller.isGrounded)
		{
			// y is reset only on the ground, so gravity accumulates while airborne.
			linearVector.y = 0;
		}
		
		// Forward speed is velocity*1.6 per second; for example, a velocity of 10 moves 16
		// units/s.
		linearVector.z = velocity* Time.deltaTime*1.6f;
		linearVector.y += (Physics.gravity.y) * Time.deltaTime;
		
		PlayCarSound();
		controller.Move(linearVector);
		
		
		
		if(LevelManager.Instance.levelmode == LevelManager.LevelMode.NORMAL)
		{
			foreach(ParticleSystem system in systems)
			{
				system.enableEmission = false;	
			}
		}
		else if(LevelManager.Instance.levelmode == LevelManager.LevelMode.TURBO)
		{
			foreach(ParticleSystem system in systems)
			{
				system.enableEmission = true;	
			}
		}
	 
        // Calculate the wheel speed to be applied.
        wheelSpeed = new Vector3(wheelDirection == WheelRotator.X?wheelAcceleration*100f*Time.deltaTime:0f,
			wheelDirection==WheelRotator.Y?wheelAcceleration*100f*Time.deltaTime:0f,
			wheelDirection==WheelRotator.Z?wheelAcceleration*100f*Time.deltaTime:0f);
	 
        // Rotate the wheels.
        foreach (GameObject wheel in F_Wheels)
        {
            // If the wheel exist.
            if (wheel)
            {
                // Rotate the wheel in the desired direction and speed.
                wheel.transform.Rotate(wheelSpeed, Space.Self);
            }
        }
	
		}
		else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.PAUSE)
		{
			StopCarSound();
		}
		else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER)
		{
			StopCarSound();
			// Runs every GAMEOVER frame, keeping the car parked at x=100.
			Deactivate();
		}

	}
	
	public void ApplyDamage(Vector3 position)
	{
		// The wreck spawns 1 up and 2 behind the car.
		Ragdoll ragcar = ((GameObject)Instantiate(RagCar,transform.position+new Vector3(0,1,-2),transform.rotation)).GetComponent<Ragdoll>();
		ragcar.SetVelocity(new Vector3(-2,1,-1),new Vector3(0,0,-15));
		CameraFollow.Instance.SetCamera(null);
		StartCoroutine(LevelManager.Instance.CallGameEnd());
		Deactivate();
		// Disabling stops Update but not the coroutine started above. It also blocks PlayCarSound.
		enabled = false;
	}
	
	public void AddCoin(Vector3 position)
	{
		// coin_count is the score: +25 per coin and +100 per sack.
		LevelManager.Instance.coin_count += 25;
		Warner warner = ((GameObject)Instantiate(warner_yellow,position,Quaternion.identity)).GetComponent<Warner>();
		warner.SetScreen(position, "+25p");
	}
	
	public void AddSack(Vector3 position)
	{
		LevelManager.Instance.coin_count += 100;
		Warner warner = ((GameObject)Instantiate(warner_yellow,position,Quaternion.identity)).GetComponent<Warner>();
		warner.SetScreen(position,"+100p");
	}
	
	public void PlayCarSound()
	{
		// Called every frame, so it only starts the engine sound when it is not already playing.
		if(enabled && Preferences.Instance.musicEnabled && engineSource && !engineSource.isPlaying)
		{
			engineSource.Play();
		}
	}
	
	public void StopCarSound()
	{
		if(engineSource)
		{
		engineSource.Stop();
		}
	}
	
	public void Activate()
	{
		enabled = true;
		CameraFollow.Instance.SetCamera(transform);
		transform.position = new Vector3(0,0,-5);
		linearVector = Vector3.zero;
		PlayCarSound();
	}
	
	public void Deactivate()
	{
		transform.position = new Vector3(100,0,0);
		linearVector = Vector3.zero;
		StopCarSound();
	}
	

}
