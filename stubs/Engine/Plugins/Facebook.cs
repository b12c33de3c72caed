// Stand-in for the Facebook Unity SDK: the game only imports the namespace.
namespace Facebook.Unity
{
	internal class NamespaceMarker { }
}
