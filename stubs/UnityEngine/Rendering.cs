// Stand-in for Unity's rendering components: they hold their values, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class AudioListener : Behaviour
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        internal Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        Material own;

        public Material material
        {
            get
            {
                if (own == null || !ReferenceEquals(own, sharedMaterial))
                {
                    // The copy takes only the name and colour, not values set through SetColor,
                    // which Unity's material instance keeps.
                    own = new Material { name = sharedMaterial?.name + " (Instance)", color = sharedMaterial?.color ?? Color.white };
                    sharedMaterial = own;
                }
                return own;
            }
        }

        internal override Component Clone()
        {
            Renderer copy = (Renderer)base.Clone();
            copy.own = null;
            return copy;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
    }
}
