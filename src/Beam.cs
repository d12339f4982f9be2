using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Farmageddon
{
    /// <summary>
    /// The base of the UFO's weapons: each is updated and drawn by the UFO while it is the
    /// active one, and can be upgraded from level 1 up to MAX_LEVEL.
    /// </summary>
    class Beam : Sprite
    {
        public const int MAX_LEVEL = 3;

        public int Level = 1;
        protected UFO mUFO;

        public Beam(UFO ufo, Texture2D Texture, ContentManager content)
            : base(Texture)
        {
            mUFO = ufo;
        }

        public bool CanUpgrade()
        {
            return Level < MAX_LEVEL;
        }

        public virtual void Upgrade()
        {
            Level++;
        }
    }
}
