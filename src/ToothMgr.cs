/*
 * Drives a set of tooth models and the orbiting CameraMgr from typed calls and comma-separated
 * string commands. InitData runs once from Start. It registers every ToothItem under the Top and
 * Bottom children into per-jaw lists and one ID-keyed dictionary, then builds six area groups of
 * IDs and gives each group its per-face camera angles. A click or tap raycasts the scene, reads
 * the tooth ID and face from object names, and tweens CameraMgr's x and y to that face's stored
 * angles. Each StrParam method splits its string on commas, parses every part and forwards the
 * values to the typed method of the same name.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class ToothMgr : MonoBehaviour {

    /// <summary>
    /// Filled in InitData from the Bottom child's children, in child order; the per-jaw colour
    /// methods walk this list.
    /// </summary>
    public List<ToothItem> ToothItemBottomList = new List<ToothItem>();
    /// <summary>
    /// Filled in InitData from the Top child's children, in child order.
    /// </summary>
    public List<ToothItem> ToothItemTopList = new List<ToothItem>();
    /// <summary>
    /// Every registered tooth from both jaws, keyed by ToothID; the ID, area and angle methods look
    /// teeth up here.
    /// </summary>
    private Dictionary<int, ToothItem> ToothItemTotalDict = new Dictionary<int, ToothItem>();
    /// <summary>
    /// Six fixed groups of tooth IDs built by InitToothArea; the area methods skip IDs with no
    /// registered tooth.
    /// </summary>
    private Dictionary<ToothArea, List<int>> ToothAreaDict = new Dictionary<ToothArea, List<int>>();

    /// <summary>
    /// Found in InitData; every camera method writes through it, so a scene without a CameraMgr
    /// makes those methods throw NullReferenceException.
    /// </summary>
    private CameraMgr cMgr;

    /// <summary>
    /// Turns the pointer position into a picking ray.
    /// </summary>
    public Camera camera;

    /// <summary>
    /// Set on the first InitData call so that the body never runs twice.
    /// </summary>
    private bool _bInitData;

	// Use this for initialization
	void Start () 
    {
        InitData();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Touch path: only the frame on which a single touch begins picks a face; moving or held
        // touches are left to CameraMgr's drag handling.
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Ray ray = camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    int nToothID = 0;
                    // The hit collider is taken to be a face child whose parent is named with the
                    // tooth ID; a missing parent or a non-numeric name gives ID 0.
                    int.TryParse(hit.transform.parent != null ? hit.transform.parent.name : "", out nToothID);
                    // Names other than the three face names fall back to the front face.
                    ToothPartType type = ToothPartType.kFront;
                    string strName = hit.transform.name;
                    if (strName == "ToothTop")
                    {
                        type = ToothPartType.kTop;
                    }
                    else if (strName == "ToothBack")
                    {
                        type = ToothPartType.kBack;
                    }
                    else if (strName == "ToothFront")
                    {
                        type = ToothPartType.kFront;
                    }

                    // Unknown IDs return (0, 0), which turns the camera back to x 0, y 0. Both
                    // tweens run for 0.5 s, write CameraMgr's fields directly and bypass its
                    // ClampAngle.
                    Vector2 v2Angles = GetToothEndAngles(nToothID, type);
                    
                    // 移动摄像机
                    DOTween.To((value) => cMgr.x = value, cMgr.x, v2Angles.x, 0.5f);
                    DOTween.To((value) => cMgr.y = value, cMgr.y, v2Angles.y, 0.5f);
                }
            }
        }

        // Mouse path: does the same picking on the frame the left button goes down.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                int nToothID = 0;
                int.TryParse(hit.transform.parent != null ? hit.transform.parent.name : "", out nToothID);
                ToothPartType type = ToothPartType.kFront;
                string strName = hit.transform.name;
                if (strName == "ToothTop")
                {
                    type = ToothPartType.kTop;
                }
                else if (strName == "ToothBack")
                {
                    type = ToothPartType.kBack;
                }
                else if (strName == "ToothFront")
                {
                    type = ToothPartType.kFront;
                }

                // Example: picking the back face of tooth 30, in the left upper area, tweens the
                // camera toward x -60, y -10.
                Vector2 v2Angles = GetToothEndAngles(nToothID, type);

                // 移动摄像机
                DOTween.To((value) => cMgr.x = value, cMgr.x, v2Angles.x, 0.5f);
                DOTween.To((value) => cMgr.y = value, cMgr.y, v2Angles.y, 0.5f);
            }
        }
    }

    public void InitData()
    {
        // Later calls return at once, so the lists, dictionaries and angles are built only once.
        if (_bInitData)
        {
            return;
        }
        _bInitData = true;

        cMgr = FindObjectOfType<CameraMgr>();
        // Clearing drops any entries assigned in the Inspector; the lists are rebuilt from the
        // hierarchy.
        ToothItemTopList.Clear();
        ToothItemBottomList.Clear();
        ToothItemTotalDict.Clear();

        // FindChild searches only direct children with these exact names; if a child is missing,
        // that jaw stays empty.
        Transform tfTop = transform.FindChild("Top");
        Transform tfBottom = transform.FindChild("Bottom");

        if (tfTop != null)
        {
            int nCount = tfTop.childCount;
            for (int i = 0; i < nCount; ++i)
            {
                Transform tfChild = tfTop.GetChild(i);
                if (tfChild != null)
                {
                    ToothItem item = tfChild.GetComponent<ToothItem>();
                    if (item != null)
                    {
                        // Must run before the Add, because it sets the ToothID used as the key and
                        // seeds the face-angle entries that InitToothAngles later overwrites.
                        item.InitComponent();
                        ToothItemTopList.Add(item);
                        // Add throws ArgumentException when two teeth share an ID, for example two
                        // teeth whose names are both non-numeric and so both parse to 0.
                        ToothItemTotalDict.Add(item.ToothID, item);
                    }
                }
            }
        }

        if (tfBottom != null)
        {
            int nCount = tfBottom.childCount;
            for (int i = 0; i < nCount; ++i)
            {
                Transform tfChild = tfBottom.GetChild(i);
                if (tfChild != null)
                {
                    ToothItem item = tfChild.GetComponent<ToothItem>();
                    if (item != null)
                    {
                        item.InitComponent();
                        ToothItemBottomList.Add(item);
                        ToothItemTotalDict.Add(item.ToothID, item);
                    }
                }
            }
        }

        // Order matters: InitToothAngles reads the area lists and looks each ID up in
        // ToothItemTotalDict, so both must already be filled.
        InitToothArea();
        InitToothAngles();

        SetAnglesStrParam("-45,10");
    }
    
    /// <summary>
    /// Upper-area groups hold IDs 32 down to 17 and lower-area groups hold 1 to 16, split left,
    /// center and right into groups of 5, 6 and 5. Adding the same key twice would throw
    /// ArgumentException, so this relies on InitData's one-time guard.
    /// </summary>
    private void InitToothArea()
    {
        List<int> listLeftTopArea = new List<int>();
        listLeftTopArea.Add(32);
        listLeftTopArea.Add(31);
        listLeftTopArea.Add(30);
        listLeftTopArea.Add(29);
        listLeftTopArea.Add(28);
        ToothAreaDict.Add(ToothArea.kLeftTopArea, listLeftTopArea);

        List<int> listLeftBottomArea = new List<int>();
        // A leading zero in a C# integer literal has no effect, so 01 is simply 1.
        listLeftBottomArea.Add(01);
        listLeftBottomArea.Add(02);
        listLeftBottomArea.Add(03);
        listLeftBottomArea.Add(04);
        listLeftBottomArea.Add(05);
        ToothAreaDict.Add(ToothArea.kLeftBottomArea, listLeftBottomArea);

        List<int> listCenterTopArea = new List<int>();
        listCenterTopArea.Add(27);
        listCenterTopArea.Add(26);
        listCenterTopArea.Add(25);
        listCenterTopArea.Add(24);
        listCenterTopArea.Add(23);
        listCenterTopArea.Add(22);
        ToothAreaDict.Add(ToothArea.kCenterTopArea, listCenterTopArea);

        List<int> listCenterBottomArea = new List<int>();
        listCenterBottomArea.Add(06);
        listCenterBottomArea.Add(07);
        listCenterBottomArea.Add(08);
        listCenterBottomArea.Add(09);
        listCenterBottomArea.Add(10);
        listCenterBottomArea.Add(11);
        ToothAreaDict.Add(ToothArea.kCenterBottomArea, listCenterBottomArea);

        List<int> listRightTopArea = new List<int>();
        listRightTopArea.Add(21);
        listRightTopArea.Add(20);
        listRightTopArea.Add(19);
        listRightTopArea.Add(18);
        listRightTopArea.Add(17);
        ToothAreaDict.Add(ToothArea.kRightTopArea, listRightTopArea);

        List<int> listRightBottomArea = new List<int>();
        listRightBottomArea.Add(12);
        listRightBottomArea.Add(13);
        listRightBottomArea.Add(14);
        listRightBottomArea.Add(15);
        listRightBottomArea.Add(16);
        ToothAreaDict.Add(ToothArea.kRightBottomArea, listRightBottomArea);
    }

    /// <summary>
    /// Each pair is (camera x, camera y). Left and right areas mirror the x sign, front 90 against
    /// -90 and back -60 against 60. Top faces use y -25 for upper areas and 35 for lower ones. The
    /// center areas set only top and back, so their front faces keep the (0, 0) seeded by
    /// ToothItem.
    /// </summary>
    private void InitToothAngles()
    {
        SetToothEndAnglesByType(ToothArea.kLeftTopArea, ToothPartType.kFront, new Vector2(90, 0));
        SetToothEndAnglesByType(ToothArea.kLeftTopArea, ToothPartType.kTop, new Vector2(0, -25));
        SetToothEndAnglesByType(ToothArea.kLeftTopArea, ToothPartType.kBack, new Vector2(-60, -10));

        SetToothEndAnglesByType(ToothArea.kLeftBottomArea, ToothPartType.kFront, new Vector2(90, 0));
        SetToothEndAnglesByType(ToothArea.kLeftBottomArea, ToothPartType.kTop, new Vector2(0, 35));
        SetToothEndAnglesByType(ToothArea.kLeftBottomArea, ToothPartType.kBack, new Vector2(-60, 10));

        SetToothEndAnglesByType(ToothArea.kRightTopArea, ToothPartType.kTop, new Vector2(0, -25));
        SetToothEndAnglesByType(ToothArea.kRightTopArea, ToothPartType.kBack, new Vector2(60, -10));
        SetToothEndAnglesByType(ToothArea.kRightTopArea, ToothPartType.kFront, new Vector2(-90, 0));

        SetToothEndAnglesByType(ToothArea.kRightBottomArea, ToothPartType.kTop, new Vector2(0, 35));
        SetToothEndAnglesByType(ToothArea.kRightBottomArea, ToothPartType.kBack, new Vector2(60, 10));
        SetToothEndAnglesByType(ToothArea.kRightBottomArea, ToothPartType.kFront, new Vector2(-90, 0));

        SetToothEndAnglesByType(ToothArea.kCenterTopArea, ToothPartType.kTop, new Vector2(0, -25));
        SetToothEndAnglesByType(ToothArea.kCenterTopArea, ToothPartType.kBack, new Vector2(0, -25));

        SetToothEndAnglesByType(ToothArea.kCenterBottomArea, ToothPartType.kTop, new Vector2(0, 35));
        SetToothEndAnglesByType(ToothArea.kCenterBottomArea, ToothPartType.kBack, new Vector2(0, 25));
    }

    /// <summary>
    /// 设置上方牙齿顶部的颜色
    /// </summary>
    /// <param name="color"></param>
    public void SetTopToothTopColor(Color color)
    {
        // Applies to every upper tooth; a face without a renderer is skipped inside ToothItem.
        int nCount = ToothItemTopList.Count;
        for(int i = 0;i < nCount; ++i)
        {
            ToothItemTopList[i].SetToothTopColor(color);
        }
    }

    /// <summary>
    /// 设置上方牙齿后部的颜色
    /// </summary>
    /// <param name="color"></param>
    public void SetTopToothBackColor(Color color)
    {
        int nCount = ToothItemTopList.Count;
        for (int i = 0; i < nCount; ++i)
        {
            ToothItemTopList[i].SetToothBackColor(color);
        }
    }

    /// <summary>
    /// 设置上方牙齿前部的颜色
    /// </summary>
    /// <param name="color"></param>
    public void SetTopToothFrontColor(Color color)
    {
        int nCount = ToothItemTopList.Count;
        for (int i = 0; i < nCount; ++i)
        {
            ToothItemTopList[i].SetToothFrontColor(color);
        }
    }

    /// <summary>
    /// 设置下方牙齿顶部的颜色
    /// </summary>
    /// <param name="color"></param>
    public void SetBottomToothTopColor(Color color)
    {
        // Applies to every lower tooth in list order.
        int nCount = ToothItemBottomList.Count;
        for (int i = 0; i < nCount; ++i)
        {
            ToothItemBottomList[i].SetToothTopColor(color);
        }
    }

    /// <summary>
    /// 设置下方牙齿后部的颜色
    /// </summary>
    /// <param name="color"></param>
    public void SetBottomToothBackColor(Color color)
    {
        int nCount = ToothItemBottomList.Count;
        for (int i = 0; i < nCount; ++i)
        {
            ToothItemBottomList[i].SetToothBackColor(color);
        }
    }

    /// <summary>
    /// 设置下方牙齿前部的颜色
    /// </summary>
    /// <param name="color"></param>
    public void SetBottomToothFrontColor(Color color)
    {
        int nCount = ToothItemBottomList.Count;
        for (int i = 0; i < nCount; ++i)
        {
            ToothItemBottomList[i].SetToothFrontColor(color);
        }
    }

    /// <summary>
    /// 按牙齿ID来设置牙齿颜色
    /// </summary>
    /// <param name="nToothID"></param>
    /// <param name="type"></param>
    /// <param name="color"></param>
    public void SetToothColorByID(int nToothID, ToothPartType type, Color color)
    {
        // IDs that are not registered are ignored without error.
        if (ToothItemTotalDict.ContainsKey(nToothID))
        {
            // Integers cast to ToothPartType outside 0-2 match no case and change nothing.
            switch (type)
            {
                case ToothPartType.kFront:
                    ToothItemTotalDict[nToothID].SetToothFrontColor(color);
                    break;
                case ToothPartType.kBack:
                    ToothItemTotalDict[nToothID].SetToothBackColor(color);
                    break;
                case ToothPartType.kTop:
                    ToothItemTotalDict[nToothID].SetToothTopColor(color);
                    break;
            }
        }
    }

    /// <summary>
    /// 设置上方牙齿某个面的颜色
    /// </summary>
    /// <param name="type"></param>
    /// <param name="color"></param>
    public void SetTopToothColor(ToothPartType type, Color color)
    {
        // Values outside 0-2 change nothing.
        switch (type)
        {
            case ToothPartType.kFront:
                SetTopToothFrontColor(color);
                break;
            case ToothPartType.kBack:
                SetTopToothBackColor(color);
                break;
            case ToothPartType.kTop:
                SetTopToothTopColor(color);
                break;
        }
    }

    /// <summary>
    /// 设置下方牙齿某个面的颜色
    /// </summary>
    /// <param name="type"></param>
    /// <param name="color"></param>
    public void SetBottomToothColor(ToothPartType type, Color color)
    {
        switch (type)
        {
            case ToothPartType.kFront:
                SetBottomToothFrontColor(color);
                break;
            case ToothPartType.kBack:
                SetBottomToothBackColor(color);
                break;
            case ToothPartType.kTop:
                SetBottomToothTopColor(color);
                break;
        }
    }

    /// <summary>
    /// 设置某种类牙齿某面的颜色
    /// </summary>
    /// <param name="tType"></param>
    /// <param name="type"></param>
    /// <param name="color"></param>
    public void SetToothColor(ToothType tType, ToothPartType type, Color color)
    {
        // Values other than 0 (kTop) and 1 (kBottom) change nothing.
        switch (tType)
        {
            case ToothType.kTop:
                SetTopToothColor(type, color);
                break;
            case ToothType.kBottom:
                SetBottomToothColor(type, color);
                break;
        }
    }

    /// <summary>
    /// 设置牙齿颜色的字符串参数
    /// ToothType type, ToothPartType type, string strHexColor
    /// </summary>
    /// <param name="strParam"></param>
    public void SetToothColorStrParam(string strParam)
    {
        // Expects "jaw,face,hex"; for example, "1,2,FF0000" colours the top face of every lower
        // tooth red. Fewer than three parts does nothing, and extra parts are ignored.
        string[] strArray = strParam.Split(new char[] { ',' });
        if (strArray.Length < 3)
        {
            return;
        }

        int nToothType = 0;
        // int.TryParse writes 0 on failure, so an unreadable field selects jaw 0 (kTop) or face 0
        // (kFront).
        int.TryParse(strArray[0], out nToothType);
        ToothType tType = (ToothType)nToothType;

        int nPartType = 0;
        int.TryParse(strArray[1], out nPartType);
        ToothPartType type = (ToothPartType)nPartType;

        string strHexColor = strArray[2];
        Color color = HexToColor(strHexColor);

        SetToothColor(tType, type, color);
    }

    /// <summary>
    /// 设置牙齿颜色按ID
    ///  int nToothID, ToothPartType type, string strHexColor 
    /// </summary>
    /// <param name="strParam"></param>
    public void SetToothColorByIDStrParam(string strParam)
    {
        // Expects "id,face,hex", for example "30,1,00FF00".
        string[] strArray = strParam.Split(new char[] { ',' });
        if (strArray.Length < 3)
        {
            return;
        }

        // TryParse always writes its out argument, so a failed parse leaves 0 here, not the
        // initial 1.
        int nToothID = 1;
        int.TryParse(strArray[0], out nToothID);

        int nPartType = 0;
        int.TryParse(strArray[1], out nPartType);
        ToothPartType type = (ToothPartType)nPartType;

        string strHexColor = strArray[2];
        Color color = HexToColor(strHexColor);

        SetToothColorByID(nToothID, type, color);
    }

    public void Test()
    {
    }

    /// <summary>
    /// Reads "RRGGBB" or "RRGGBBAA" with no leading '#'; any other length returns white. For
    /// example, "FF8000" gives (1, 0.502, 0, 1), and "#FF8000" has length 7 and gives white. A
    /// non-hex character makes int.Parse throw FormatException.
    /// </summary>
    private Color HexToColor(string strHexColor)
    {
        if (strHexColor.Length == 8)
        {
            int R = int.Parse(strHexColor.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            int G = int.Parse(strHexColor.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            int B = int.Parse(strHexColor.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            int A = int.Parse(strHexColor.Substring(6, 2), System.Globalization.NumberStyles.AllowHexSpecifier);

            // Each byte 0-255 maps to the 0-1 range that Color expects.
            float r = R / 255.0f;
            float g = G / 255.0f;
            float b = B / 255.0f;
            float a = A / 255.0f;

            return new Color(r, g, b, a);
        }
        else if (strHexColor.Length == 6)
        {
            int R = int.Parse(strHexColor.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            int G = int.Parse(strHexColor.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            int B = int.Parse(strHexColor.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);

            float r = R / 255.0f;
            float g = G / 255.0f;
            float b = B / 255.0f;

            // The six-digit form is always fully opaque.
            return new Color(r, g, b, 1);
        }
        else
        {
            return Color.white;
        }
    }

    /// <summary>
    /// 根据传入的参数获取颜色变化值
    /// </summary>
    /// <param name="strStart"></param>
    /// <param name="strEnd"></param>
    /// <param name="nMax"></param>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public Color GetChangeColor(string strStart, string strEnd, int nMax, int nIndex)
    {
        // Each string needs at least six hex digits. Shorter strings throw
        // ArgumentOutOfRangeException, characters after the sixth are ignored, and the result's
        // alpha is always 1.
        string strStartR = strStart.Substring(0, 2);
        string strStartG = strStart.Substring(2, 2);
        string strStartB = strStart.Substring(4, 2);

        string strEndR = strEnd.Substring(0, 2);
        string strEndG = strEnd.Substring(2, 2);
        string strEndB = strEnd.Substring(4, 2);

        int nStartR = int.Parse(strStartR, System.Globalization.NumberStyles.AllowHexSpecifier);
        int nStartG = int.Parse(strStartG, System.Globalization.NumberStyles.AllowHexSpecifier);
        int nStartB = int.Parse(strStartB, System.Globalization.NumberStyles.AllowHexSpecifier);
        
        int nEndR = int.Parse(strEndR, System.Globalization.NumberStyles.AllowHexSpecifier);
        int nEndG = int.Parse(strEndG, System.Globalization.NumberStyles.AllowHexSpecifier);
        int nEndB = int.Parse(strEndB, System.Globalization.NumberStyles.AllowHexSpecifier);

        // Caps the step so that any index past nMax returns the end colour; negative indices are
        // not raised.
        if (nIndex > nMax)
        {
            nIndex = nMax;
        }

        // A linear step with truncation toward zero. For start 00, end FF and nMax 4, index 1
        // gives 255 / 4 * 1 = 63.75, truncated to 63 (0.247), and index 4 gives 255 (1.0). For
        // start FF and end 00, index 1 gives 191.
        int nR = (int)((((float)(nEndR - nStartR)) / nMax) * nIndex + nStartR);
        int nG = (int)((((float)(nEndG - nStartG)) / nMax) * nIndex + nStartG);
        int nB = (int)((((float)(nEndB - nStartB)) / nMax) * nIndex + nStartB);

        float fR = nR / 255.0f;
        float fG = nG / 255.0f;
        float fB = nB / 255.0f;

        return new Color(fR, fG, fB, 1);
    }

    /// <summary>
    ///  设置牙齿颜色的变化
    ///  传入参数 int nToothType, ToothPartType type, string strStartHexColor, string strEndHexColor, int nMaxTimes, int nIndex
    /// </summary>
    /// <param name="strParam"></param>
    public void SetToothChangeColorStrParam(string strParam)
    {
        // Expects "jaw,face,startHex,endHex,max,index"; for example, "0,1,000000,FFFFFF,10,5"
        // gives the back face of every upper tooth the grey value 127/255.
        string[] strArray = strParam.Split(new char[] { ',' });
        if (strArray.Length < 6)
        {
            return;
        }

        int nToothType = 0;
        int.TryParse(strArray[0], out nToothType);
        ToothType tType = (ToothType)nToothType;

        int nPartType = 0;
        int.TryParse(strArray[1], out nPartType);
        ToothPartType type = (ToothPartType)nPartType;

        string strStartHexColor = strArray[2];
        string strEndHexColor = strArray[3];

        // As with the other fields, a failed parse writes 0 here, not 1.
        int nMaxTimes = 1;
        int.TryParse(strArray[4], out nMaxTimes);

        int nIndex = 0;
        int.TryParse(strArray[5], out nIndex);

        Color color = GetChangeColor(strStartHexColor, strEndHexColor, nMaxTimes, nIndex);

        SetToothColor(tType, type, color);
    }


    /// <summary>
    ///  设置牙齿颜色的变化按id 
    /// </summary>
    /// <param name="strParam"></param>
    public void SetToothChangeColorByIDStrParam(string strParam)
    {
        // Same layout as SetToothChangeColorStrParam, with a tooth ID in place of the jaw.
        string[] strArray = strParam.Split(new char[] { ',' });
        if (strArray.Length < 6)
        {
            return;
        }

        int nToothID = 1;
        int.TryParse(strArray[0], out nToothID);

        int nPartType = 0;
        int.TryParse(strArray[1], out nPartType);
        ToothPartType type = (ToothPartType)nPartType;

        string strStartHexColor = strArray[2];
        string strEndHexColor = strArray[3];

        int nMaxTimes = 1;
        int.TryParse(strArray[4], out nMaxTimes);

        int nIndex = 0;
        int.TryParse(strArray[5], out nIndex);

        Color color = GetChangeColor(strStartHexColor, strEndHexColor, nMaxTimes, nIndex);

        SetToothColorByID(nToothID, type, color);
    }

    /// <summary>
    /// 设置旋转速度
    /// </summary>
    /// <param name="fSpeedX"></param>
    /// <param name="fSpeedY"></param>
    public void SetRotationSpeed(float fSpeedX, float fSpeedY)
    {
        // CameraMgr multiplies each speed by 0.02 per unit of axis input, so 100 turns the camera
        // 2 degrees per unit.
        cMgr.xSpeed = fSpeedX;
        cMgr.ySpeed = fSpeedY;
    }

    /// <summary>
    /// 设置旋转速度字符串参数
    /// 传入参数 float fSpeedX, float fSpeedY
    /// </summary>
    /// <param name="strParam"></param>
    public void SetRotationSpeedStrParam(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Expects "xSpeed,ySpeed". float.TryParse uses the current culture's decimal separator,
        // and an unreadable part becomes 0, which stops drag rotation on that axis.
        string[] strArray = strParam.Split(new char[] { ',' });
        if (strArray.Length < 2)
        {
            return;
        }

        float xSpeed = 0;
        float.TryParse(strArray[0], out xSpeed);

        float ySpeed = 0;
        float.TryParse(strArray[1], out ySpeed);
        
        SetRotationSpeed(xSpeed, ySpeed);
    }

    /// <summary>
    /// 设置旋转角度
    /// </summary>
    /// <param name="fXMaxAngles"></param>
    /// <param name="fXMinAngles"></param>
    /// <param name="fYMaxAngles"></param>
    /// <param name="fYMinAngles"></param>
    public void SetRotationAngles(float fXMaxAngles, float fXMinAngles, float fYMaxAngles, float fYMinAngles)
    {
        // The parameter order is max before min, but each value lands on the matching min or max
        // field.
        cMgr.xMinLimit = fXMinAngles;
        cMgr.xMaxLimit = fXMaxAngles;
        cMgr.yMinLimit = fYMinAngles;
        cMgr.yMaxLimit = fYMaxAngles;
    }

    /// <summary>
    /// 设置旋转角度字符串参数
    /// 传入参数 float fXMaxAngles, float fXMinAngles, float fYMaxAngles, float fYMinAngles
    /// </summary>
    /// <param name="strParam"></param>
    public void SetRotationAnglesStrParam(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Expects "xMax,xMin,yMax,yMin"; "90,-90,35,-25" restores CameraMgr's default limits. The
        // limits bound only drag input, not SetAngles or picking tweens.
        string[] strArray = strParam.Split(new char[] { ',' });
        if (strArray.Length < 4)
        {
            return;
        }

        float fXMaxAngles = 0;
        float.TryParse(strArray[0], out fXMaxAngles);
        
        float fXMinAngles = 0;
        float.TryParse(strArray[1], out fXMinAngles);
        
        float fYMaxAngles = 0;
        float.TryParse(strArray[2], out fYMaxAngles);
        
        float fYMinAngles = 0;
        float.TryParse(strArray[3], out fYMinAngles);

        SetRotationAngles(fXMaxAngles, fXMinAngles, fYMaxAngles, fYMinAngles);
    }

    /// <summary>
    /// 设置视角离物体的距离
    /// </summary>
    /// <param name="fDistance"></param>
    public void SetDistance(float fDistance)
    {
        // Takes effect on the next LateUpdate, which builds the offset (0, 0, -distance).
        cMgr.distance = fDistance;
    }

    /// <summary>
    /// 设置视角离物体的距离
    /// </summary>
    /// <param name="strParam"></param>
    public void SetDistanceStrParam(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        float fDistance = 0;
        // The whole string is read as one number, and an unreadable value gives 0, which puts the
        // camera on the target's position.
        float.TryParse(strParam, out fDistance);

        SetDistance(fDistance);
    }

    /// <summary>
    /// 按牙齿ID设置牙齿的停止角度
    /// </summary>
    /// <param name="nToothID"></param>
    /// <param name="type"></param>
    /// <param name="v2Angles"></param>
    public void SetToothEndAnglesByID(int nToothID, ToothPartType type, Vector2 v2Angles)
    {
        // Overrides one tooth only; a later SetToothEndAnglesByType for its area overwrites it
        // again.
        if (ToothItemTotalDict.ContainsKey(nToothID))
        {
            ToothItemTotalDict[nToothID].SetToothPartEndAngles(type, v2Angles);
        }
    }

    /// <summary>
    /// 按牙齿ID设置牙齿的停止角度字符串参数
    /// 传入参数 int nToothID, ToothPartType type, float fAnglesX, float fAnglesY
    /// </summary>
    /// <param name="strParam"></param>
    public void SetToothEndAnglesByIDStrParam(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Expects "id,face,x,y", for example "30,0,45,5".
        string[] strArray = strParam.Split(new char[] { ',' });
        if (strArray.Length < 4)
        {
            return;
        }

        int nToothID = 0;
        int.TryParse(strArray[0], out nToothID);

        int nPartType = 0;
        int.TryParse(strArray[1], out nPartType);
        ToothPartType type = (ToothPartType)nPartType;

        float fAnglesX = 0;
        float.TryParse(strArray[2], out fAnglesX);

        float fAnglesY = 0;
        float.TryParse(strArray[3], out fAnglesY);

        SetToothEndAnglesByID(nToothID, type, new Vector2(fAnglesX, fAnglesY));
    }

    /// <summary>
    /// 设置牙齿的停止角度按分组
    /// </summary>
    /// <param name="areaType"></param>
    /// <param name="partType"></param>
    /// <param name="v2Angles"></param>
    public void SetToothEndAnglesByType(ToothArea areaType, ToothPartType partType, Vector2 v2Angles)
    {
        // Writes the same pair to the chosen face of every registered tooth listed for the area.
        // Area values outside 0-5 find no key and do nothing.
        if (ToothAreaDict.ContainsKey(areaType))
        {
            int nCount = ToothAreaDict[areaType].Count;
            for (int i = 0; i < nCount; ++i)
            {
                int nToothID = ToothAreaDict[areaType][i];
                if (ToothItemTotalDict.ContainsKey(nToothID))
                {
                    ToothItem item = ToothItemTotalDict[nToothID];
                    item.SetToothPartEndAngles(partType, v2Angles);
                }
            }
        }
    }

    /// <summary>
    /// 设置牙齿的停止角度按分组 传入参数 
    /// int nType, ToothPartType type, float fAnglesX, float fAnglesY
    /// </summary>
    /// <param name="strParam"></param>
    public void SetToothEndAnglesByTypeStrParam(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Expects "area,face,x,y" with area 0-5 in ToothArea order; for example, "2,0,0,10" gives
        // center upper front faces the pair (0, 10).
        string[] strArray = strParam.Split(new char[] { ',' });
        if (strArray.Length < 4)
        {
            return;
        }

        int nAreaType = 0;
        int.TryParse(strArray[0], out nAreaType);
        ToothArea areaType = (ToothArea)nAreaType;

        int nPartType = 0;
        int.TryParse(strArray[1], out nPartType);
        ToothPartType partType = (ToothPartType)nPartType;

        float fAnglesX = 0;
        float.TryParse(strArray[2], out fAnglesX);

        float fAnglesY = 0;
        float.TryParse(strArray[3], out fAnglesY);

        SetToothEndAnglesByType(areaType, partType, new Vector2(fAnglesX, fAnglesY));
    }

    /// <summary>
    /// 获取牙齿的结束角度
    /// </summary>
    /// <param name="nToothID"></param>
    /// <param name="partType"></param>
    /// <returns></returns>
    public Vector2 GetToothEndAngles(int nToothID, ToothPartType partType)
    {
        // An unknown ID returns (0, 0), the same value as an unset face, so callers cannot tell
        // the two apart.
        if (ToothItemTotalDict.ContainsKey(nToothID))
        {
            return ToothItemTotalDict[nToothID].GetToothPartEndAngles(partType);
        }

        return Vector2.zero;
    }
    
    /// <summary>
    /// 设置牙齿某个面种类的颜色
    /// </summary>
    /// <param name="areaType"></param>
    /// <param name="partType"></param>
    /// <param name="color"></param>
    public void SetToothColorByAreaType(ToothArea areaType, ToothPartType partType, Color color)
    {
        // Same grouping as the angle method; the face is picked by the if-chain, and a face value
        // outside 0-2 changes nothing.
        if (ToothAreaDict.ContainsKey(areaType))
        {
            int nCount = ToothAreaDict[areaType].Count;
            for (int i = 0; i < nCount; ++i)
            {
                int nToothID = ToothAreaDict[areaType][i];
                if (ToothItemTotalDict.ContainsKey(nToothID))
                {
                    if (partType == ToothPartType.kFront)
                    {
                        ToothItemTotalDict[nToothID].SetToothFrontColor(color);
                    }
                    else if(partType == ToothPartType.kBack)
                    {
                        ToothItemTotalDict[nToothID].SetToothBackColor(color);
                    }
                    else if(partType == ToothPartType.kTop)
                    {
                        ToothItemTotalDict[nToothID].SetToothTopColor(color);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Expects "area,face,hex", for example "3,2,00FF00" for the top faces of the center lower
    /// teeth. Fewer than three parts does nothing.
    /// </summary>
    public void SetToothColorByAreaTypeStrParam(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] strArray = strParam.Split(new char[] { ',' });
        if (strArray.Length < 3)
        {
            return;
        }

        int nAreaType = 0;
        int.TryParse(strArray[0], out nAreaType);
        ToothArea areaType = (ToothArea)nAreaType;

        int nPartType = 0;
        int.TryParse(strArray[1], out nPartType);
        ToothPartType partType = (ToothPartType)nPartType;

        string strHexColor = strArray[2];
        Color color = HexToColor(strHexColor);

        SetToothColorByAreaType(areaType, partType, color);
    }

    public void SetToothChangeColorByAreaType(ToothArea areaType, ToothPartType partType, string strStart, string strEnd, int nMax, int nIndex)
    {
        // The colour is computed once and applied to the whole area, so every tooth in it shows
        // the same step.
        SetToothColorByAreaType(areaType, partType, GetChangeColor(strStart, strEnd, nMax, nIndex));
    }

    /// <summary>
    /// 设置牙齿变色被牙齿类型
    /// 传入参数 ToothArea areaType, ToothPartType partType, string strStart, string strEnd, int nMax, int nIndex
    /// </summary>
    /// <param name="strParam"></param>
    public void SetToothChangeColorByAreaTypeStrParam(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Expects "area,face,startHex,endHex,max,index", and needs at least six parts before it
        // does anything.
        string[] strArray = strParam.Split(new char[] { ',' });
        if (strArray.Length < 6)
        {
            return;
        }

        int nAreaType = 0;
        int.TryParse(strArray[0], out nAreaType);
        ToothArea areaType = (ToothArea)nAreaType;

        int nPartType = 0;
        int.TryParse(strArray[1], out nPartType);
        ToothPartType partType = (ToothPartType)nPartType;

        string strStartHexColor = strArray[2];
        string strEndHexColor = strArray[3];

        int nMaxTimes = 1;
        int.TryParse(strArray[4], out nMaxTimes);

        int nIndex = 0;
        int.TryParse(strArray[5], out nIndex);

        Color color = GetChangeColor(strStartHexColor, strEndHexColor, nMaxTimes, nIndex);

        SetToothColorByAreaType(areaType, partType, color);
    }

    /// <summary>
    /// 按顺序旋转摄像机
    /// 传入参数 float fAnglesX, float fAnglesY ,bool bTween true过度；false直接定位
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="bTween"></param>
    public void SetAngles(float x, float y, bool bTween = false)
    {
        // The tween path animates both angles from their current values over 0.5 s. The other path
        // sets them at once. Neither path clamps to CameraMgr's limits.
        if (bTween)
        {
            DOTween.To((value) => cMgr.x = value, cMgr.x, x, 0.5f);
            DOTween.To((value) => cMgr.y = value, cMgr.y, y, 0.5f);
        }
        else
        {
            cMgr.x = x;
            cMgr.y = y;
        }
    }

    /// <summary>
    /// 按顺序旋转摄像机字符串参数
    /// 传入参数 float fAnglesX, float fAnglesY ,bool bTween true过度；false直接定位
    /// </summary>
    /// <param name="strParam"></param>
    public void SetAnglesStrParam(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Expects "x,y,tween", where a third value of 1 animates and any other value jumps. For
        // example, Test's "10,10,1" tweens to (10, 10), and "10,10" has only two parts and does
        // nothing.
        string[] strArray = strParam.Split(new char[] { ',' });
        if (strArray.Length < 3)
        {
            return;
        }

        float fAnglesX = 0;
        float.TryParse(strArray[0], out fAnglesX);

        float fAnglesY = 0;
        float.TryParse(strArray[1], out fAnglesY);

        int nTween = 0;
        int.TryParse(strArray[2], out nTween);

        SetAngles(fAnglesX, fAnglesY, nTween == 1);
    }

    /// <summary>
    /// 设置拖动模型开关
    /// 传入参数 bool bTouchMove
    /// </summary>
    /// <param name="bTouchMove"></param>
    public void SetTouchMoveSwitch(bool bTouchMove)
    {
        // False only stops drag input from changing the angles; picking tweens and SetAngles still
        // move the camera.
        cMgr.bTouchMove = bTouchMove;
    }

    /// <summary>
    /// 设置拖动模型开关字符串参数
    /// 传入参数 int nTouchMove, nTouchMove = 1 true 可以移动
    /// </summary>
    /// <param name="strParam"></param>
    public void SetTouchMoveSwitchStrParam(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        string[] strArray = strParam.Split(new char[] { ',' });
        if (strArray.Length < 1)
        {
            return;
        }

        int nTouchMove = 0;
        // Parses the whole string, not the first part, so "1" turns dragging on, while "1,0" fails
        // to parse and turns it off.
        int.TryParse(strParam, out nTouchMove);

        SetTouchMoveSwitch(nTouchMove == 1);
    }
}

/// <summary>
/// The integer values are the first field of the jaw-based colour string commands.
/// </summary>
public enum ToothType
{
    kTop = 0,       //上方牙齿
    kBottom = 1,    //下方牙齿
}

/// <summary>
/// The integer values are the first field of the area string commands; each maps to an ID list
/// built in InitToothArea.
/// </summary>
public enum ToothArea
{
    kLeftTopArea = 0,
    kLeftBottomArea = 1,
    kCenterTopArea = 2,
    kCenterBottomArea = 3,
    kRightTopArea = 4,
    kRightBottomArea = 5,
}
