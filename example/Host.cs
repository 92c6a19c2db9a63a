using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The native host's part: builds the scene in code with placeholder boxes, steps frames, and turns
/// typed lines into the host's messages to the ToothMgr object and into a person's taps and drags.
/// </summary>
public class Host
{
    public ToothMgr toothMgr;
    public CameraMgr cameraMgr;

    /// <summary>
    /// Reads commands from standard input until its end, printing the camera after each.
    /// </summary>
    public static void Main()
    {
        Host host = new Host();
        string strLine;
        while ((strLine = Console.ReadLine()) != null)
        {
            Console.Write(host.Run(strLine));
        }
    }

    /// <summary>
    /// Builds a fresh scene and runs its first frame, in which ToothMgr and CameraMgr start.
    /// </summary>
    public Host()
    {
        Engine.Clear();
        GameObject goMgr = new GameObject("ToothMgr");
        toothMgr = goMgr.AddComponent<ToothMgr>();
        AddRow(goMgr, "Top", 17, 0.3f);
        AddRow(goMgr, "Bottom", 1, -0.3f);

        GameObject goCamera = new GameObject("Camera");
        toothMgr.camera = goCamera.AddComponent<Camera>();
        cameraMgr = goCamera.AddComponent<CameraMgr>();
        cameraMgr.target = goMgr;

        new GameObject("Test").AddComponent<Test>().tMgr = toothMgr;
        Engine.Step();
    }

    /// <summary>
    /// Sixteen teeth in a row at height fY: upper teeth run from 32 at the left to 17 at the right,
    /// lower teeth from 1 to 16. Fronts face the start camera, and top faces the other row.
    /// </summary>
    private static void AddRow(GameObject goMgr, string strRow, int nFirstID, float fY)
    {
        GameObject goRow = new GameObject(strRow);
        goRow.transform.parent = goMgr.transform;
        for (int nID = nFirstID; nID < nFirstID + 16; ++nID)
        {
            float fX = fY > 0 ? (24.5f - nID) * 0.35f : (nID - 8.5f) * 0.35f;
            GameObject goTooth = new GameObject(nID.ToString());
            goTooth.AddComponent<ToothItem>();
            goTooth.transform.parent = goRow.transform;
            goTooth.transform.position = new Vector3(fX, fY, 0);
            AddFace(goTooth, "ToothFront", new Vector3(fX, fY, -0.15f), new Vector3(0.3f, 0.3f, 0.02f));
            AddFace(goTooth, "ToothBack", new Vector3(fX, fY, 0.15f), new Vector3(0.3f, 0.3f, 0.02f));
            AddFace(goTooth, "ToothTop", new Vector3(fX, fY / 2, 0), new Vector3(0.3f, 0.02f, 0.3f));
        }
    }

    private static void AddFace(GameObject goTooth, string strFace, Vector3 v3Position, Vector3 v3Size)
    {
        GameObject goFace = new GameObject(strFace);
        goFace.transform.parent = goTooth.transform;
        goFace.transform.position = v3Position;
        goFace.AddComponent<MeshRenderer>();
        goFace.AddComponent<BoxCollider>().size = v3Size;
    }

    /// <summary>
    /// Runs one command line and returns what it prints, ending with the camera line.
    /// </summary>
    public string Run(string strLine)
    {
        string[] arrWords = strLine.Trim().Split(' ', 2);
        string strParam = arrWords.Length > 1 ? arrWords[1].Trim() : "";
        string strOut = "";
        switch (arrWords[0])
        {
            case "wait":
                int nFrames = (int)Math.Ceiling(float.Parse(strParam, CultureInfo.InvariantCulture) / Time.deltaTime);
                for (int i = 0; i < nFrames; ++i)
                {
                    Engine.Step();
                }
                break;
            case "click":
            case "touch":
            case "drag":
            case "swipe":
                // click and touch begin at a screen point; drag and swipe move by Mouse X/Y axis values.
                string[] arrXY = strParam.Split(' ');
                Vector3 v3Values = new Vector3(float.Parse(arrXY[0], CultureInfo.InvariantCulture), float.Parse(arrXY[1], CultureInfo.InvariantCulture), 0);
                bool bTouch = arrWords[0] == "touch" || arrWords[0] == "swipe";
                bool bBegin = arrWords[0] == "click" || arrWords[0] == "touch";
                if (bBegin)
                {
                    Input.mousePosition = v3Values;
                }
                else
                {
                    Input.fMouseX = v3Values.x;
                    Input.fMouseY = v3Values.y;
                }
                Input.touchCount = bTouch ? 1 : 0;
                Input.touchPhase = bBegin ? TouchPhase.Began : TouchPhase.Moved;
                Input.bMouseDown = !bTouch && bBegin;
                Input.bMouseHeld = !bTouch && !bBegin;
                Engine.Step();
                break;
            case "show":
                strOut = Show(strParam);
                break;
            default:
                toothMgr.gameObject.SendMessage(arrWords[0], strParam);
                Engine.Step();
                break;
        }
        Vector3 v3Camera = cameraMgr.transform.position;
        return strOut + string.Format("camera yaw={0} pitch={1} distance={2} at ({3}, {4}, {5})\n",
            Fixed(cameraMgr.x), Fixed(cameraMgr.y), Fixed(cameraMgr.distance), Fixed(v3Camera.x), Fixed(v3Camera.y), Fixed(v3Camera.z));
    }

    /// <summary>
    /// The face colours from the renderers and the end angles from ToothMgr.
    /// </summary>
    private string Show(string strID)
    {
        int nID;
        int.TryParse(strID, out nID);
        ToothItem item = toothMgr.ToothItemTopList.Find(t => t.ToothID == nID) ?? toothMgr.ToothItemBottomList.Find(t => t.ToothID == nID);
        if (item == null)
        {
            return "no tooth " + strID + "\n";
        }
        return string.Format("tooth {0} front={1} back={2} top={3} ends front={4} back={5} top={6}\n", nID,
            Hex(item.ToothFront), Hex(item.ToothBack), Hex(item.ToothTop),
            Angles(nID, ToothPartType.kFront), Angles(nID, ToothPartType.kBack), Angles(nID, ToothPartType.kTop));
    }

    private string Angles(int nID, ToothPartType type)
    {
        Vector2 v2Angles = toothMgr.GetToothEndAngles(nID, type);
        return string.Format(CultureInfo.InvariantCulture, "{0:0.##},{1:0.##}", v2Angles.x, v2Angles.y);
    }

    private static string Hex(MeshRenderer renderer)
    {
        Color color = renderer.material.color;
        string strHex = "";
        foreach (float f in new float[] { color.r, color.g, color.b, color.a })
        {
            strHex += ((int)Math.Round(f * 255)).ToString("X2");
        }
        return strHex;
    }

    /// <summary>
    /// Two decimals, invariant culture, and no minus sign on a value that rounds to zero.
    /// </summary>
    private static string Fixed(float f)
    {
        return (Math.Round(f, 2) + 0.0).ToString("0.00", CultureInfo.InvariantCulture);
    }
}
