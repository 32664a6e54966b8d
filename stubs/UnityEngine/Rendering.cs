// A plain stand-in for the Unity engine, written for the scripts in src/: cameras, renderers and text, with nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The screen is 800 × 600 pixels with its centre on the camera; one world unit is
    /// 600 / (2 × orthographicSize) pixels.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// The first enabled Camera on an active object.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in PlayerLoop.objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (!(camera is null) && camera.enabled && go.activeInHierarchy)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        float PixelsPerUnit { get { return 600f / (2 * orthographicSize); } }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (screen.x - 400) / PixelsPerUnit, centre.y + (screen.y - 300) / PixelsPerUnit, centre.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 centre = transform.position;
            return new Vector3((world.x - centre.x) * PixelsPerUnit + 400, (world.y - centre.y) * PixelsPerUnit + 300, world.z - centre.z);
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        Material own;
        public bool enabled = true;

        /// <summary>
        /// This renderer's own material, so every copy has its own colour.
        /// </summary>
        public Material material { get { return own ??= new Material(); } }
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(0, 0, 0) };

        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
