/*
 * Holds shared static game state: a fixed 1280×720 windowed resolution and the current level
 * number. It also holds the animation frame arrays that LevelGenerator fills per level and Farmer
 * reads, plus a running farm count.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
/*
 *  Holds all static and mutable information
 */
namespace Farmageddon
{
    public static class globals
    {
        // fields
        const int Width = 1280;
        const int Height = 720;
        const bool FullScreen = false;
        /// <summary>
        /// Raised once per farm by LevelGenerator, and changed only through AddToFarmTotal and
        /// SubFromFarmTotal.
        /// </summary>
        private static int NumberOfFarms = 0;
        
        //Farmer Frames;
        public static Texture2D[] mFarmerMvmtFrames;
        public static Texture2D[] mFarmerAttFrames;
        public static Texture2D[] mFarmFlameFrames;
        public static Texture2D[] mCowFrames;
        public static int cur_level;

        // Getters/Setters
        public static int resWidth { get { return Width; } }
        public static int resHeight { get { return Height; } }
        public static bool IsFullScreen { get { return FullScreen; } }
        public static int getFarmTotal()
        {
            return NumberOfFarms;
        }
        public static void AddToFarmTotal()
        {
            NumberOfFarms++;
        }
        public static void SubFromFarmTotal()
        {
            NumberOfFarms--;
        }
    }
}
