/*
 * Declares enums naming the player's states and the game's two worlds.
 */
using UnityEngine;


public enum PlayerStates
{
	PlayerAlive = 0,
	PlayerDead = 1,
	fly,powerJump,empty,Tutorial,Idle
}

public enum Worlds
{
	world1 = 0, world2 = 1,
}
