/*
 * Relays on-screen button events to the InputControl on the object named "FPS Player", which is
 * found in Start. Each handler copies its argument into one or two hold or press fields.
 */
using UnityEngine;

public class MobileInput : MonoBehaviour{

	InputControl inputControl;

	void Start () {
		// The object is looked up once by name; if none exists, every handler below throws.
		inputControl = GameObject.Find ("FPS Player").GetComponent<InputControl>();
	}

	public void __MoveLeft(bool move){
		inputControl.leftHold = move;
	}

	public void __MoveRight(bool move){
		inputControl.rightHold = move;
	}

	public void __MoveForward(bool move){
		inputControl.forwardHold = move;
	}

	public void __MoveBackward(bool move){
		inputControl.backHold = move;
	}
		
	/// <summary>
	/// Running only holds forward and drops backward; releasing it clears forward even while the
	/// forward button is still held.
	/// </summary>
	public void __Run(bool value){
		inputControl.forwardHold = value;
		inputControl.backHold = false;
	}

	public void __ReloadWeapon(bool reload){
		inputControl.reloadPress = reload;
	}

	public void __FireMode(bool fmode){
		inputControl.fireHold = fmode;
	}

	public void __JumpMode(bool jump){
		inputControl.jumpPress = jump;
	}

	/// <summary>
	/// Also reports state 0 to the platform on every weapon change.
	/// </summary>
	public void __ChangeWeapon(float c){
		inputControl.mouseWheel = c;
        Debug.Log("insert 切换武器");
        Constant.GetInstance.changeState(0);

    }

	public void __UseItem(bool u)
	{
		inputControl.useHold = u;	
	}

	public void __Pause(bool Pause){
		inputControl.pausePress = Pause;
	}

	/// <summary>
	/// Sets the same pausePress flag as __Pause.
	/// </summary>
	public void __Restart(bool restart){
		inputControl.pausePress = restart;
	}
		
	public void __ThrownObject(bool tObject){
		inputControl.throwHold = tObject;
	}

	public void __DropWeapon(bool dropW){
		inputControl.dropPress = dropW;
	}

	public void __Zoom(bool z){
		inputControl.zoomHold = z;
	}

    public void MoveFast(float move)
    {
        inputControl.moveYButton = move;
    }

    public void Sprint(bool s)
    {
        inputControl.sprintHold = s;
    }

}
