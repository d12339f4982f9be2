// Stand-in start: runs the game's real class with VirtualGamePad added, so that a machine with
// no gamepad can play it from the keyboard.
using Farmageddon;

static class PadStart
{
    static void Main()
    {
        using (FarmageddonGame game = new FarmageddonGame())
        {
            game.Components.Add(new VirtualGamePad(game));
            game.Run();
        }
    }
}
