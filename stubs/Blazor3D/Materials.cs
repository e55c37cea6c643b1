// Stand-in for Blazor3D's materials and textures (Blazor3D is not served): plain values.
using Blazor3D.Textures;

namespace Blazor3D.Materials
{
    public class Material
    {
        public string Color { get; set; }
        public Texture Map { get; set; }
    }

    public class MeshStandardMaterial : Material
    {
    }

    public class MeshBasicMaterial : Material
    {
    }

    public class SpriteMaterial : Material
    {
        public bool Transparent { get; set; }
    }
}

namespace Blazor3D.Textures
{
    public class Texture
    {
        public string TextureUrl { get; set; }
    }
}
