/*
 * Entry point: runs the game loop, then disposes the game when Run returns.
 */
namespace Farmageddon
{
    static class Program
    {
        static void Main()
        {
            using (FarmageddonGame game = new FarmageddonGame())
                game.Run();
        }
    }
}
