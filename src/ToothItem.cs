/*
 * Holds one tooth's three face renderers and a camera end angle for each face. ToothMgr calls
 * InitComponent once per tooth when it registers teeth. InitComponent reads the tooth ID from the
 * object name, finds the child renderers by name and gives every face a (0, 0) angle. The colour
 * setters skip any face whose child was not found.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToothItem : MonoBehaviour
{
    public int ToothID;

    public MeshRenderer ToothBack;
    public MeshRenderer ToothFront;
    public MeshRenderer ToothTop;

    /// <summary>
    /// <牙齿面类型,结束角度>
    /// </summary>
    private Dictionary<ToothPartType, Vector2> _dictToothPartEndAngles = new Dictionary<ToothPartType, Vector2>();

    public void InitComponent()
    {
        // A name that is not an integer leaves ToothID at 0.
        int.TryParse(gameObject.name, out ToothID);

        Transform tfBack = transform.FindChild("ToothBack");
        if (tfBack != null)
        {
            ToothBack = tfBack.GetComponent<MeshRenderer>();
        }

        Transform tfFront = transform.FindChild("ToothFront");
        if (tfFront != null)
        {
            ToothFront = tfFront.GetComponent<MeshRenderer>();
        }

        Transform tfTop = transform.FindChild("ToothTop");
        if (tfTop != null)
        {
            ToothTop = tfTop.GetComponent<MeshRenderer>();
        }

        // Uses Add, so a second call on the same item throws ArgumentException because the keys
        // already exist.
        InitToothPartEndAngles();
    }

    public void SetToothBackColor(Color color)
    {
        if (ToothBack != null)
        {
            // Reading .material gives this renderer its own material instance, so the colour
            // change stays on this face and does not spread to other teeth that share the
            // material.
            ToothBack.material.color = color;
        }
    }

    public void SetToothFrontColor(Color color)
    {
        if (ToothFront != null)
        {
            ToothFront.material.color = color;
        }
    }

    public void SetToothTopColor(Color color)
    {
        if (ToothTop != null)
        {
            ToothTop.material.color = color;
        }
    }

    /// <summary>
    /// 设置牙齿面的结束角度
    /// </summary>
    /// <param name="type"></param>
    public void SetToothPartEndAngles(ToothPartType type, Vector2 v2Angles)
    {
        // Overwrites an existing entry, so the last call for a face wins.
        if (_dictToothPartEndAngles.ContainsKey(type))
        {
            _dictToothPartEndAngles[type] = v2Angles;
        }
        else
        {
            _dictToothPartEndAngles.Add(type, v2Angles);
        }
    }

    public Vector2 GetToothPartEndAngles(ToothPartType type)
    {
        if (_dictToothPartEndAngles.ContainsKey(type))
        {
            return _dictToothPartEndAngles[type];
        }

        // An unknown face returns (0, 0), the same value as an unset face.
        return Vector2.zero;
    }    

    public void InitToothPartEndAngles()
    {
        _dictToothPartEndAngles.Add(ToothPartType.kFront, Vector2.zero);
        _dictToothPartEndAngles.Add(ToothPartType.kBack, Vector2.zero);
        _dictToothPartEndAngles.Add(ToothPartType.kTop, Vector2.zero);
    }
}

/// <summary>
/// These values match the integers that ToothMgr's string commands read: 0 is front, 1 is back and
/// 2 is top.
/// </summary>
public enum ToothPartType
{
    kFront = 0,
    kBack = 1,
    kTop = 2,
}
