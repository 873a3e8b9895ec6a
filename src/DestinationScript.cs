using UnityEngine;

public class DestinationScript : MonoBehaviour {
	public GameObject Target;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		// sets the TARGET to find arrow 

		if (GameContollerScript.check){
			// Looked up every frame, so the pointer switches as soon as check changes.
			Target = GameObject.FindGameObjectWithTag("Dest");
		}else{
			Target = GameObject.FindGameObjectWithTag("Ware");
		}
		if(TaskScript.Task_Check !=true){
		transform.LookAt(Target.transform);}
	}
}
