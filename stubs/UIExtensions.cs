// Stand-in for Unity UI Extensions' UIParticleSystem (draws a particle system on a canvas).
namespace UnityEngine.UI.Extensions
{
    public class UIParticleSystem : MonoBehaviour
    {
        Material material;

        public Material currentMaterial
        {
            get { return material ?? (material = new Material(Shader.Find("UI/Default"))); }
        }

        // Sets up the particle drawing; returns whether it is ready.
        public bool Initialize()
        {
            return true;
        }
    }
}
