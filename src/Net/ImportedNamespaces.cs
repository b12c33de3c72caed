// NetWork.cs imports these namespaces; nothing of them is left but a marker each.
namespace DataBuilder { internal static class Marker { } }
namespace Lang { internal static class Marker { } }
