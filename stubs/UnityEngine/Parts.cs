// Stand-in for the game engine: parts that only keep state. Drawing, physics and sound are not
// rebuilt; what a sound plays is written to standard output.
using System;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class Renderer : Component { public bool enabled = true; }
    public class Collider : Component { public bool enabled = true; }
    public class Rigidbody : Component { public bool isKinematic; }
    public class HingeJoint : Component { public Rigidbody connectedBody; }
    public class RectTransform : Component { public Vector2 anchoredPosition, sizeDelta; }
    public class TextMesh : Component { public string text; }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class ParticleSystem : Component
    {
        [SerializeField] bool playing;
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip?.name);
        public void Play() => Console.WriteLine("Sound: " + clip?.name);
        public void Stop() { }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class GUIText : Behaviour { public string text; }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public static Camera main => PlayerLoop.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        public Ray ScreenPointToRay(Vector3 position) => new Ray();
    }

    public struct Ray { }

    public struct RaycastHit { public Collider collider => null; }

    /// <summary>There is no physics scene: a ray hits nothing.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public static class GUI
    {
        public static Matrix4x4 matrix { get; set; }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
        public static bool Button(string text) => false;
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class Button : Behaviour { public bool interactable = true; }
}
