// Stand-in for the XNA 4.0 namespaces that MonoGame lacks. The game's files import them
// (Planet.cs aliases GamerServicesDispatcher) but call nothing in them.
namespace Microsoft.Xna.Framework.GamerServices
{
    public static class GamerServicesDispatcher { }
}

namespace Microsoft.Xna.Framework.Storage { }
