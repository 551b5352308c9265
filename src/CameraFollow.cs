/*
 * Moves the camera toward the head's world y, keeping its starting x and z, while playing and not
 * held at a block.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	

	Vector3 initalCameraPos;
	float distance;
	void Start () {
		initalCameraPos = transform.position;
		distance = SnakeMovement.instance.BodyParts[0].localPosition.y *-1;
	}
	
	void Update () {
		if(SnakeMovement.instance.BodyParts.Count > 0 && GameController.gameState == GameController.GAMESTATE.GAME && !SnakeMovement.instance.isBarCollided){
			// Interpolation factor per frame; e.g. speed 6 gives 0.2 of the remaining distance
			// each frame.
			float speed = ((GameController.instance.speed * 0.1f)/3);
			transform.position = Vector3.Slerp(transform.position,initalCameraPos+ new Vector3(0,SnakeMovement.instance.BodyParts[0].transform.position.y,0),speed);
		}
	}
}
