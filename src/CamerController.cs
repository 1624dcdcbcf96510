/*
 * Slides the camera sideways while an arrow key is held, at speed units per second, within
 * clampLeft and clampRight.
 */
using UnityEngine;
 
public class CamerController : MonoBehaviour {
 
    public float speed;
    public float clampLeft;
    public float clampRight;
    float cameraX;
    // Use this for initialization
    void Start () {
       cameraX = transform.position.x;//摄像机初始的 x 坐标
    }
	
	// Update is called once per frame
	void Update () {
        // The bound is checked before each step, so the camera can pass it by one frame's
        // movement; at speed 5 and 60 fps that is about 0.08.
        if (Input.GetKey(KeyCode.RightArrow) && transform.position.x < clampRight)//小于右边界，让摄像机只能被往右推
        {
            transform.Translate(new Vector3(speed * Time.deltaTime, 0.0f, 0.0f));
        }

        if (Input.GetKey(KeyCode.LeftArrow) && transform.position.x > clampLeft)
        {
            transform.Translate(new Vector3(-speed * Time.deltaTime, 0.0f, 0.0f));
        }
        
        if(Input.GetKey(KeyCode.Space))
        {
            Debug.Log(cameraX);
        }
    }
   
}
