// Namespaces that files import but use nothing from; a marker each keeps the usings valid.
namespace BubbleCore { internal static class Marker { } }
namespace CalfCore { internal static class Marker { } }
namespace CalfCore.GameCenterCore { internal static class Marker { } }
namespace Net.ConnectServer { internal static class Marker { } }
namespace BM { internal static class Marker { } }
namespace BM.Configs { internal static class Marker { } }
namespace K9 { internal static class Marker { } }
