using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Farmageddon
{
    /// <summary>
    /// Fires cows: the reticule moves about the UFO with the right stick, and each pull of the
    /// right trigger spends one Ammo on a ProjectileCow from the UFO towards the reticule. Each
    /// upgrade adds 5 to the Damage of its shots.
    /// </summary>
    class Bullzooka : Beam
    {
        const float RETICULE_SPEED = 10f;
        const float RANGE = 600f;
        const float SHOT_SPEED = 15f;

        public int Damage = 5;

        /// <summary>
        /// The reticule's place relative to the UFO.
        /// </summary>
        Vector2 mAim = new Vector2(0, RANGE / 2);
        GamePadState LastPad;

        public Bullzooka(UFO ufo, Texture2D Texture, ContentManager content)
            : base(ufo, Texture, content)
        {
        }

        public override void Upgrade()
        {
            base.Upgrade();
            Damage += 5;
        }

        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {
            // Stick Y is inverted because screen Y grows downward.
            mAim += new Vector2(Pad.ThumbSticks.Right.X, -Pad.ThumbSticks.Right.Y) * RETICULE_SPEED;
            if (mAim.Length() > RANGE)
                mAim = Vector2.Normalize(mAim) * RANGE;
            Pos = mUFO.Pos + mAim;

            if (Pad.Triggers.Right > 0.5f && LastPad.Triggers.Right <= 0.5f && mUFO.Ammo > 0)
                Fire(SpriteList);

            LastPad = Pad;
        }

        void Fire(Dictionary<string, List<Sprite>> SpriteList)
        {
            Planet planet = (Planet)SpriteList["Planet"][0];
            ProjectileCow shot = new ProjectileCow(globals.mCowFrames[0], planet);

            shot.SetFromWorldCoords(mUFO.Pos);
            shot.Rotation = shot.PlanetPos + planet.Rotation;
            shot.Damage = Damage;

            // The aim turned into the shot's own frame, in which it moves.
            Vector2 aim = Vector2.Transform(Pos - mUFO.Pos, Matrix.CreateRotationZ(-shot.Rotation));
            if (aim != Vector2.Zero)
                shot.vDirection = Vector2.Normalize(aim) * SHOT_SPEED;

            SpriteList["Projectile"].Add(shot);
            mUFO.Ammo--;
        }
    }
}
