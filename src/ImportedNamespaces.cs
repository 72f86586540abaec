// Namespaces the scripts import but take nothing from.
namespace Controller { }
namespace Ex { }
namespace Cat { }
namespace ARPG.EventSystem { }
namespace LitJson.Extension { }
