// Namespaces that files only import; each holds a marker so that the using directive resolves.
namespace PriveLio.Scheduling { internal static class SchedulingNamespace { } }
namespace PriveLio.NetRequest { internal static class NetRequestNamespace { } }
namespace PriveLio.UI { internal static class UINamespace { } }
namespace PriveLio.NoticeCenter { internal static class NoticeCenterNamespace { } }
namespace PriveLio.Popup { internal static class PopupNamespace { } }
namespace PriveLio.ioc { internal static class IocNamespace { } }
namespace TBSerializer { internal static class TBSerializerNamespace { } }
namespace ForceCloseDefine { internal static class ForceCloseDefineNamespace { } }
namespace RO { internal static class RONamespace { } }
