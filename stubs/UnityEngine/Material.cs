// Stand-in for the Unity engine: UnityEngine.Material.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;

        public Material(string name) { this.name = name; }

        /// <summary>
        /// Only the name and color are copied, while Unity copies every property of the source.
        /// </summary>
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }
}
