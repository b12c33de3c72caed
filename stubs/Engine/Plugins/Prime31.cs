// Stand-in for the Prime31 plug-ins: the game only imports the namespaces.
namespace Prime31
{
	internal class NamespaceMarker { }
}

namespace P31RestKit
{
	internal class NamespaceMarker { }
}
