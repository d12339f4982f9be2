namespace Farmageddon
{
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Content;
	using Microsoft.Xna.Framework.Graphics;
	using System;
	
	internal class GoldCow : Cow
	{
		public GoldCow(Texture2D Texture, Planet Parent, ContentManager content)
			: base(Texture, Parent, content)
		{
			CowColor = Color.Gold;
		}

		public void RandomizeOrigin()
		{
			// Each call makes a new Random; on .NET each one gets its own seed.
			Random rand = new Random();
			float y = RelOrigin.Y;
			float depth = y - 500;
			RelOrigin -= new Vector2(0, rand.Next (220, 500));
			// For y = 1000 lowered by 300 to 700, Z = 1 - 500/700, about 0.29.
			Z = 1 - (depth / RelOrigin.Y);

			if (rand.Next(0, 2) >= 1)
				ToggleLeft();

			int mag = (int)(GetTolerance () * 1000);

			RelOrigin += new Vector2(rand.Next(-mag, mag), 0);
		}
	}
}
