/*
 * Each frame, places this object above Target's x and z at a fixed height of 50.
 */
using UnityEngine;

public class MiniMapFellowScript : MonoBehaviour
{
	public GameObject Target;

	void Start ()
	{
	
	}
	

	void Update ()
	{
		Vector3 VectorPos= new Vector3();
		VectorPos.x = Target.transform.position.x;
		VectorPos.z = Target.transform.position.z;
		VectorPos.y = 50;

		transform.position = VectorPos;

	}
}
