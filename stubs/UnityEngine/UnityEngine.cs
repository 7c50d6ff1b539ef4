// A stand-in for the Unity engine, which cannot run here: only the members that the game's
// scripts, the console host and the tests call, each doing that member's work in the plainest way.
// There is no art and no renderer; the scene is the list of live GameObjects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj) => GameObject.scene.Remove(obj as GameObject);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.scene.SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public string name;
        public string tag = "Untagged";
        public Transform transform { get; } = new Transform();

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            if (inScene) scene.Add(this);
        }

        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag).ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the method on each of this object's scripts, private ones included.
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform
    {
        public Vector3 position;
    }

    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z);

    public record struct Color(float r, float g, float b, float a);

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class ColorUtility
    {
        // Takes "#RRGGBB"; anything else gives false and the default colour.
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color();
            if (htmlString == null || htmlString.Length != 7 || htmlString[0] != '#'
                || !int.TryParse(htmlString.Substring(1), NumberStyles.AllowHexSpecifier, null, out int rgb))
                return false;
            color = new Color((rgb >> 16) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f, 1);
            return true;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Canvas : Component
    {
        public bool enabled = true;
    }

    public class Camera
    {
        public static Camera main = new Camera();

        // The screen is laid out one world unit to one pixel.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Input
    {
        // The host sets these from the typed commands.
        public static Vector3 mousePosition;
        public static bool leftButtonHeld;

        public static bool GetMouseButton(int button) => button == 0 && leftButtonHeld;
    }

    public static class Resources
    {
        // There is no art: a blank placeholder prefab named after the last part of the path,
        // not in the scene.
        public static T Load<T>(string path) where T : Object =>
            new GameObject(path.Substring(path.LastIndexOf('/') + 1), false) as T;
    }

    // A box collider: a one-unit square around its object's position.
    public class Collider2D : Component
    {
    }

    public static class Physics2D
    {
        // The colliders of live objects whose square overlaps the box from a to b.
        public static Collider2D[] OverlapAreaAll(Vector2 a, Vector2 b) =>
            Object.FindObjectsOfType<Collider2D>().Where(c =>
                c.transform.position.x + 0.5f >= Math.Min(a.x, b.x) && c.transform.position.x - 0.5f <= Math.Max(a.x, b.x) &&
                c.transform.position.y + 0.5f >= Math.Min(a.y, b.y) && c.transform.position.y - 0.5f <= Math.Max(a.y, b.y)).ToArray();
    }
}
