using Microsoft.Xna.Framework.Graphics;

namespace Farmageddon
{
    /// <summary>
    /// A quarter of a Planet. Planet gives it the corner at the planet's centre as its origin,
    /// its position and its rotation, so the four turn about that centre. It lies at the back.
    /// </summary>
    class PlanetQuad : Sprite
    {
        public PlanetQuad(Texture2D Texture)
            : base(Texture)
        {
            Z = 1f;
        }
    }
}
