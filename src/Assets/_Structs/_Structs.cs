/*
 * Inspector-editable pair of LevelSpawnPointer arrays: enemy_position and addcall_position.
 */
using UnityEngine;
using System;

[Serializable]
public class CallArray
{
    public LevelManager.LevelSpawnPointer[] enemy_position;
    public LevelManager.LevelSpawnPointer[] addcall_position;
}
