// Stand-in for SimpleJSON: the game only imports the namespace.
namespace SimpleJSON
{
	internal class NamespaceMarker { }
}
