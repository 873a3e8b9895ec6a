/*
 * Each frame while Fire1 is held, raises or lowers the shared static Speed, depending on which UI
 * button last reported pressed.
 */
using UnityEngine;

public class CarControllerScript : MonoBehaviour {
	private bool SpeedBtn;
	private bool BrakeBtn;
	

	public static float Speed = 0;
	
	void Update() {
		// If both flags are set, accelerating wins.
		if (Input.GetButton ("Fire1") && SpeedBtn) {
			if(Speed <= 0.5)
			{
				Speed = Speed +0.008f;
			}			
		}else if (Input.GetButton ("Fire1")&& BrakeBtn && Speed > -0.05)
			
		{
			// Can overshoot -0.05; -0.04 becomes -0.08.
			Speed = Speed - 0.04f; 
		}		
		
	}
	
	public void OnSpeedBtn(bool btnIsPressed) {

		SpeedBtn = btnIsPressed;
		
	}

	public void OnBrakeBtn(bool btnIsPressed) {
		
		BrakeBtn = btnIsPressed;
	
	}

}
