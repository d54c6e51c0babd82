// Stand-in for the first-person controller package the game was built on: FPSPlayer, CameraControl,
// InputControl and PlayerWeapons, with only the members the game's scripts use.
using System;
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100;
	public float maximumHitPoints = 500;

	public void HealPlayer(float healAmt, bool isHungerThirst)
	{
		hitPoints = Math.Min(hitPoints + healAmt, maximumHitPoints);
	}
}

public class CameraControl : MonoBehaviour
{
	public GameObject playerObj;
}

/// <summary>Button states that the touch controls set and the controller reads.</summary>
public class InputControl : MonoBehaviour
{
	public bool leftHold, rightHold, forwardHold, backHold, reloadPress, fireHold, jumpPress, useHold;
	public bool pausePress, throwHold, dropPress, zoomHold, sprintHold;
	public float mouseWheel, moveYButton;
}

public class PlayerWeapons : MonoBehaviour { }
