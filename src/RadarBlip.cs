using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Farmageddon
{
    /// <summary>
    /// A dot on the radar at the place of psMirror on its planet, the planet's size shrunk to
    /// the radar's; it turns with the planet and hides while its sprite is hidden.
    /// </summary>
    class RadarBlip : Sprite
    {
        public PlanetSprite psMirror;
        Radar mRadar;

        public RadarBlip(Texture2D Texture, Radar radar, PlanetSprite Mirror)
            : base(Texture)
        {
            mRadar = radar;
            psMirror = Mirror;
        }

        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {
            float shrink = mRadar.Graphic.Width * mRadar.Scale / psMirror.Planet.Diameter();
            Pos = mRadar.Pos + (psMirror.GetWorldCoordinate() - psMirror.Planet.Pos) * shrink;
        }

        public override void Draw(SpriteBatch Batch)
        {
            if (psMirror.ShouldDraw)
                base.Draw(Batch);
        }
    }
}
