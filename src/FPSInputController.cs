/*
 * Maps on-screen touch controls to player actions: each frame aim drag and move direction go to
 * the FPSController on this object, a shoot press is sent as a message to whichever weapon object
 * is found, and OnGUI draws the widgets.
 */
using UnityEngine;
[RequireComponent(typeof(FPSController))]
public class FPSInputController : MonoBehaviour
{

	/*Non-public variables*/
	private GunHanddle gunHanddle;
	private FPSController FPSmotor;

	/*Input Control*/
	public float TouchSensMult = 0.05f;
	public TouchScreenVal touchMove=null;
	public TouchScreenVal touchAim=null;
	public TouchScreenVal touchShoot=null;
	public TouchScreenVal touchZoom=null;
	public Texture2D ImgButton=null;
	
	/*Methods of this scripts*/
	
	private void Start ()
	{
		Application.targetFrameRate = 60;	
	}
	
	private void Awake ()
	{
		FPSmotor = GetComponent<FPSController>();
		gunHanddle = GetComponent<GunHanddle>();
	}
	
	private void Update()
	{
		//it's a virtual touch	
		Vector2 TouchDirMoving = new Vector2();		
		Vector2 TouchAimDirMoving = new Vector2();
		
		TouchAimDirMoving = touchAim.OnDragDirection(true);				
		// The vertical drag is negated before scaling, so a drag of (10, 4) becomes Aim(0.5, -0.2)
		// at the default multiplier.
		FPSmotor.Aim(new Vector2(TouchAimDirMoving.x, -TouchAimDirMoving.y) * TouchSensMult);
		
		TouchDirMoving = touchMove.OnTouchDirection(false);		
		// The touch direction's y becomes forward z, with no vertical component.
		FPSmotor.Move(new Vector3(TouchDirMoving.x, 0.0f, TouchDirMoving.y));
		
		if(touchShoot.OnTouchPress())
		{
           // MP5KA4 takes priority when both weapons exist; RPG fires only when no MP5KA4 is
           // found.
           if (GameObject.Find("MP5KA4"))
           {
               GameObject.Find("MP5KA4").SendMessage("machineGunFire");
           }
           else if (GameObject.Find("RPG"))
           {
               GameObject.Find("RPG").SendMessage("grenadeLauncherFIre");
           }
		}
	}
	
	private void OnGUI()
	{
		
			// Scene index 0 gets no touch controls.
			if (Application.loadedLevel > 0) {

				if (!GameObject.Find("PauseMenu") && 
                    !GameObject.Find("GameOver") &&
                    !GameObject.Find("LevelUp")) {
					touchAim.Draw();
					touchShoot.Draw();
					touchMove.Draw();
				}			
			}		
	}
}
