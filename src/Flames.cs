/*
 * Draws an animated flame on a planet at a farm's spot, copying the farm's position, origin and
 * depth. Each Update turns it with the planet, and animateFlame steps through one of three
 * four-frame sequences based on a counter.
 */
namespace Farmageddon
{
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Audio;
	using Microsoft.Xna.Framework.Content;
	using Microsoft.Xna.Framework.GamerServices;
	using Microsoft.Xna.Framework.Graphics;
	using Microsoft.Xna.Framework.Input;
	using System.Collections.Generic;
	
	internal class Flames : PlanetSprite
	{
		private ContentManager mContent;
		public Flames(Farm mFarm, Texture2D Texture, Planet Parent, ContentManager content, float rotationOrigin)
			: base(Texture, Parent)
		{
			mContent = content;
			PlanetPos = mFarm.PlanetPos;
			RelOrigin = mFarm.RelOrigin;
			Z = mFarm.Z;

			Graphic = globals.mFarmFlameFrames[0];
		}
		public void animateFlame(int type, int counter)
		{
			int index = 0;
			// Type 1 starts at frame 4, type 2 at frame 8, and any other type at frame 0.
			if (type == 1)
				index = 4;
			if (type == 2)
				index = 8;

			// Counters 0, 8, 16, 21, 29 and 37 show frames 0, 1, 2, 3, 2 and 1 of the block; other
			// counters keep the current frame.
			if (counter == 0)
			{
				Graphic = globals.mFarmFlameFrames[index];
			}
			if (counter == 8 || counter == 37)
			{
				Graphic = globals.mFarmFlameFrames[index + 1];

			}
			if (counter == 16 || counter == 29)
			{
				Graphic = globals.mFarmFlameFrames[index + 2];
			}
			if (counter == 21)
			{
				Graphic = globals.mFarmFlameFrames[index + 3];
			}
			RelOrigin = new Vector2((this.Graphic.Width / 2), (this.Graphic.Height) + (this.Planet.Diameter() / 2.0f) - 100);

		}
		public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
		{
			Rotation = PlanetPos + Planet.Rotation;
		}

		public override void Draw(SpriteBatch Batch)
		{
			Batch.Draw(Graphic, Bounds(), null, Color.White, Rotation, RelOrigin, SpriteEffects.None, Z);
		}

	}
}
