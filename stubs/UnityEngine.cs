// A plain stand-in for the Unity engine, which cannot be had here: not the engine and not a rebuild of it.
// It holds only the members that the scripts in src/ and the example host call: one static scene of
// named objects with components and a transform hierarchy (world values only), each renderer's own
// material colour, box colliders and raycasts, the vector and rotation maths, Debug.Log, GUI buttons, and
// a frame step (Engine.Step) that the host calls in place of the player loop, with the input that the host
// sets before it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Anything in the scene. A null reference counts as false.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null);
        }

        /// <summary>
        /// The first component of type T on any object in the scene, or null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.GameObjects)
            {
                T found = go.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> _listComponents = new List<Component>();

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.GameObjects.Add(this);
        }

        /// <summary>
        /// A new MonoBehaviour gets its Start at the next frame step.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            _listComponents.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                Engine.Behaviours.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in _listComponents)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Calls the method of that name, private too, on each MonoBehaviour of this object, as a
        /// native host's message does. An exception in it is logged, and the caller goes on.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool bReceived = false;
            foreach (Component component in _listComponents.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && Engine.Call(behaviour, methodName, value))
                {
                    bReceived = true;
                }
            }
            if (!bReceived)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    /// <summary>
    /// A part of a GameObject. Its name is its GameObject's name.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool bStarted;
    }

    /// <summary>
    /// Position and rotation are world values; setting parent only links the hierarchy.
    /// </summary>
    public class Transform : Component
    {
        private readonly List<Transform> _listChildren = new List<Transform>();
        private Transform _parent;

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.Euler(0, 0, 0);

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null)
                {
                    _parent._listChildren.Remove(this);
                }
                _parent = value;
                if (_parent != null)
                {
                    _parent._listChildren.Add(this);
                }
            }
        }

        public int childCount
        {
            get { return _listChildren.Count; }
        }

        public Transform GetChild(int index)
        {
            return _listChildren[index];
        }

        /// <summary>
        /// The first direct child with that name, or null.
        /// </summary>
        public Transform FindChild(string name)
        {
            foreach (Transform child in _listChildren)
            {
                if (child.name == name)
                {
                    return child;
                }
            }
            return null;
        }
    }

    public class Material
    {
        public Color color { get; set; } = Color.white;
    }

    /// <summary>
    /// Each renderer has its own material, white at first.
    /// </summary>
    public class MeshRenderer : Component
    {
        public Material material { get; set; } = new Material();
    }

    /// <summary>
    /// A perspective camera with a field of view of 60 degrees on an 800 x 600 screen.
    /// </summary>
    public class Camera : Behaviour
    {
        internal const float ScreenWidth = 800;
        internal const float ScreenHeight = 600;

        /// <summary>
        /// The ray from the camera through a screen point, origin bottom left.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float fTan = (float)Math.Tan(30 * Math.PI / 180);
            float fX = (2 * position.x / ScreenWidth - 1) * fTan * ScreenWidth / ScreenHeight;
            float fY = (2 * position.y / ScreenHeight - 1) * fTan;
            return new Ray(transform.position, transform.rotation * new Vector3(fX, fY, 1));
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    /// <summary>
    /// A box of size, centred on its transform's position and aligned with the world axes.
    /// </summary>
    public class BoxCollider : Component
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        /// <summary>
        /// Where along the ray it enters the box, in multiples of the ray's direction.
        /// </summary>
        internal bool Hit(Ray ray, out float fDistance)
        {
            float[] arrOrigin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] arrDirection = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] arrCentre = { transform.position.x, transform.position.y, transform.position.z };
            float[] arrHalf = { size.x / 2, size.y / 2, size.z / 2 };
            float fNear = 0;
            float fFar = float.MaxValue;
            for (int i = 0; i < 3; ++i)
            {
                float fMin = arrCentre[i] - arrHalf[i] - arrOrigin[i];
                float fMax = arrCentre[i] + arrHalf[i] - arrOrigin[i];
                if (arrDirection[i] == 0)
                {
                    if (fMin > 0 || fMax < 0)
                    {
                        fFar = -1;
                    }
                    continue;
                }
                float fEnter = Math.Min(fMin / arrDirection[i], fMax / arrDirection[i]);
                float fLeave = Math.Max(fMin / arrDirection[i], fMax / arrDirection[i]);
                fNear = Math.Max(fNear, fEnter);
                fFar = Math.Min(fFar, fLeave);
            }
            fDistance = fNear;
            return fNear <= fFar;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest box collider in the scene that the ray hits.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            float fNearest = float.MaxValue;
            foreach (GameObject go in Engine.GameObjects)
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                float fDistance;
                if (box != null && box.Hit(ray, out fDistance) && fDistance < fNearest)
                {
                    fNearest = fDistance;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>
    /// One mouse and one finger. The host sets the public fields and mousePosition before a frame, and
    /// the frame step clears all but mousePosition after it.
    /// </summary>
    public static class Input
    {
        public static int touchCount;
        public static TouchPhase touchPhase;
        public static bool bMouseDown;
        public static bool bMouseHeld;
        public static float fMouseX;
        public static float fMouseY;

        public static Vector3 mousePosition { get; set; }

        public static Touch GetTouch(int index)
        {
            return new Touch { phase = touchPhase };
        }

        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse X")
            {
                return fMouseX;
            }
            return axisName == "Mouse Y" ? fMouseY : 0;
        }

        /// <summary>
        /// Held, including the frame where it goes down.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && (bMouseHeld || bMouseDown);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && bMouseDown;
        }

        internal static void Clear()
        {
            touchCount = 0;
            bMouseDown = false;
            bMouseHeld = false;
            fMouseX = 0;
            fMouseY = 0;
        }
    }

    public static class GUI
    {
        /// <summary>
        /// True in the frame where the mouse button goes down inside position, whose y runs from the
        /// top of the screen.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            float fX = Input.mousePosition.x;
            float fY = Camera.ScreenHeight - Input.mousePosition.y;
            return Input.GetMouseButtonDown(0) && fX >= position.x && fX < position.x + position.width
                && fY >= position.y && fY < position.y + position.height;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public void Set(float newX, float newY, float newZ)
        {
            x = newX;
            y = newY;
            z = newZ;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    /// <summary>
    /// Rotations as Unity has them: left-handed, y up. Yaw 90 turns +z to +x, and a positive pitch
    /// turns +z downwards.
    /// </summary>
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// Rotates z degrees about z, then x about x, then y about y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        }

        private static Quaternion Axis(float ax, float ay, float az, float fDegrees)
        {
            double dHalf = fDegrees * Math.PI / 360.0;
            float fSin = (float)Math.Sin(dHalf);
            return new Quaternion(ax * fSin, ay * fSin, az * fSin, (float)Math.Cos(dHalf));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            Vector3 v3Axis = new Vector3(rotation.x, rotation.y, rotation.z);
            Vector3 v3Twice = Vector3.Cross(v3Axis, point);
            v3Twice.Set(2 * v3Twice.x, 2 * v3Twice.y, 2 * v3Twice.z);
            Vector3 v3Turn = Vector3.Cross(v3Axis, v3Twice);
            return new Vector3(
                point.x + rotation.w * v3Twice.x + v3Turn.x,
                point.y + rotation.w * v3Twice.y + v3Turn.y,
                point.z + rotation.w * v3Twice.z + v3Turn.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static float Sqrt(float f)
        {
            return (float)Math.Sqrt(f);
        }

        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
            {
                return min;
            }
            if (value > max)
            {
                return max;
            }
            return value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame step lasts 1/60 s.
        /// </summary>
        public static float deltaTime
        {
            get { return 1f / 60f; }
        }
    }

    /// <summary>
    /// The stand-in's player loop, driven by the host: the scene and one frame step.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> GameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();

        /// <summary>
        /// Empties the scene and the input, for a fresh start.
        /// </summary>
        public static void Clear()
        {
            GameObjects.Clear();
            Behaviours.Clear();
            Input.Clear();
        }

        /// <summary>
        /// Start once for each new MonoBehaviour, then Update, LateUpdate and OnGUI for all, then the
        /// input is cleared. Each runs on a copy of the list, so objects added during the frame join
        /// the next one.
        /// </summary>
        public static void Step()
        {
            MonoBehaviour[] arrBehaviours = Behaviours.ToArray();
            foreach (MonoBehaviour behaviour in arrBehaviours)
            {
                if (!behaviour.bStarted)
                {
                    behaviour.bStarted = true;
                    Call(behaviour, "Start", null);
                }
            }
            foreach (string strMethod in new string[] { "Update", "LateUpdate", "OnGUI" })
            {
                foreach (MonoBehaviour behaviour in arrBehaviours)
                {
                    Call(behaviour, strMethod, null);
                }
            }
            Input.Clear();
        }

        /// <summary>
        /// Calls the named method with no argument or with value, if the behaviour has it, and logs
        /// what it throws, as the player does. False when there is no such method.
        /// </summary>
        internal static bool Call(MonoBehaviour behaviour, string strMethod, object value)
        {
            Type[] arrTypes = value == null ? Type.EmptyTypes : new Type[] { value.GetType() };
            MethodInfo method = behaviour.GetType().GetMethod(strMethod,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, arrTypes, null);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(behaviour, value == null ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return true;
        }
    }
}
