// Stand-in for LuaInterface: the game only imports the namespace.
namespace LuaInterface
{
	internal class NamespaceMarker { }
}
