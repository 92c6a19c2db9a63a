/*
 * Orbits this camera around a target object. Dragging with one touch or the left mouse button
 * changes two stored angles, x (turn about the vertical axis) and y (tilt). LateUpdate turns them
 * into a rotation and a position at a fixed distance from the target. Drag input only counts while
 * bTouchMove is set, and it is clamped to the limit fields. Other scripts can write x, y,
 * distance, speeds and limits directly, and LateUpdate applies whatever values they hold on each
 * frame.
 */
using UnityEngine;

public class CameraMgr : MonoBehaviour {

	/// <summary>
	/// 视角跟随物体
	/// </summary>
	public GameObject target;
	
	/// <summary>
	/// 视角跟随物体的距离
	/// </summary>
    public float distance = 4.0f;

    /// <summary>
    /// Must be true for dragging to change the angles; ToothMgr switches it through
    /// SetTouchMoveSwitch.
    /// </summary>
    public bool bTouchMove;

	/// <summary>
	/// Each unit of axis input adds speed * 0.02 degrees, so 250 gives 5 degrees per unit of "Mouse
	/// X".
	/// </summary>
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
    public float yMinLimit = -25f;
    public float yMaxLimit = 35f;
    public float xMinLimit = -90f;
    public float xMaxLimit = 90f;


	/// <summary>
	/// Reused every frame and set to (0, 0, -distance) in LateUpdate.
	/// </summary>
	private Vector3 offset;
    /// <summary>
    /// Degrees used as the Euler Y angle. It is public so that tweens and ToothMgr can write it.
    /// </summary>
    public float x;
    /// <summary>
    /// Degrees used as the Euler X angle, so larger values tilt the view further downward.
    /// </summary>
    public float y;
    private Vector2 oldPosition1;
    private Vector2 oldPosition2;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount == 1)
        {
            // A single touch only rotates while it is moving; the angle change is read from the
            // mouse axes.
            if (Input.GetTouch(0).phase == TouchPhase.Moved && bTouchMove)
            {

                x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
                x = ClampAngle(x, xMinLimit, xMaxLimit);
                y = ClampAngle(y, yMinLimit, yMaxLimit);
            }
        }
        else if (Input.GetMouseButton(0) && bTouchMove)
        {
            x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
            x = ClampAngle(x, xMinLimit, xMaxLimit);
            y = ClampAngle(y, yMinLimit, yMaxLimit);
        }
    }

    /// <summary>
    /// Returns true only when the new pair of points is farther apart than the old pair; an equal
    /// distance counts as not enlarging.
    /// </summary>
    bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
    {
        //函数传入上一次触摸两点的位置与本次触摸两点的位置计算出用户的手势
        float leng1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
        float leng2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
        if (leng1 < leng2)
        {
            //放大手势
            return true;
        }
        return false;
    }

    public void LateUpdate()
    {
        if (target)
        {
            ClampAngle(y, yMinLimit, yMaxLimit);
            
            // Example: x = 90, y = 0 and distance 4 rotate the offset (0, 0, -4) to (-4, 0, 0), so
            // the camera sits 4 units along -X from the target and faces +X.
            Quaternion rotation = Quaternion.Euler(y, x, 0);
            
            offset.Set(0, 0, -1 * distance);
            
            Vector3 position = rotation * offset + target.transform.position;
            
			transform.rotation = rotation;
			transform.position = position;
        }
    }

    private static float ClampAngle(float angle, float min, float max)
    {
        // Wraps at most once and then clamps: 370 becomes 10 and stays 10 within -90..90, while
        // 100 is clamped to 90.
        if (angle < -360) angle += 360;
        if (angle > 360) angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
