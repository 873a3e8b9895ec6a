using UnityEngine;

public class ArrowRotationScript : MonoBehaviour {
	public Transform Player; 
	public Texture2D PlayerArrow;
	public Camera MiniMapCamera;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI(){
		if(MiniMapCamera.enabled){
			
			Vector3 playerPos = camera.WorldToViewportPoint(Player.transform.position); //Gets the Position of the Player in the Main Camera
			
			float playerAngles = Player.transform.eulerAngles.y; //Gets the Y angles of the Player
			
			Matrix4x4 MatrixBackup = GUI.matrix; //Copy of the matrix to use for rotation of the GUI
			
			// Viewport y runs bottom-up but GUI y runs top-down, hence 1 minus. E.g. rect y 0.7,
			// height 0.3, player y 0.5 gives 0.15 of screen height.
			Vector2 pivot = new Vector2(Screen.width * (MiniMapCamera.rect.x + (playerPos.x * MiniMapCamera.rect.width)), Screen.height * (1.0f - (MiniMapCamera.rect.y + (playerPos.y * MiniMapCamera.rect.height))));//Gets the position of the Rotation Axis by using the Player's Position as Base and using the rect of the Minimap for determining its Position in the Screen (pixel coordinates)
			
			GUIUtility.RotateAroundPivot(playerAngles, pivot);//Rotates the GUI Element(s)
			
			// The 7.5 offsets are half the 15-pixel size, so the arrow centres on its pivot.
			GUI.DrawTexture(new Rect(Screen.width * (MiniMapCamera.rect.x + (playerPos.x * MiniMapCamera.rect.width))-7.5f, Screen.height * (1.0f - (MiniMapCamera.rect.y + (playerPos.y * MiniMapCamera.rect.height)))-7.5f,15,15), PlayerArrow);//Draws the Arrow Centered on the Player
			
			GUI.matrix = MatrixBackup; //Undo the matrix changes (inside this if-statement)
		}
		
	}
}
