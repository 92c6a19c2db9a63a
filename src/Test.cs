/*
 * Draws a 100×100 button at screen point (100, 100) that sends "10,10,1" to the assigned ToothMgr,
 * which tweens the camera to x 10 and y 10.
 */
using UnityEngine;

public class Test : MonoBehaviour {

    public ToothMgr tMgr;

    public float fSpeedX;
    public float fSpeedY;

    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;
    public float xMinLimit = -180f;
    public float xMaxLimit = 180f;

    public float distance = 10.0f;

	// Use this for initialization
	void Start () 
    {
        Debug.Log(-9000f);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 100, 100), "设置速度"))
        {
            tMgr.SetAnglesStrParam("10,10,1");
        }
    }
}
