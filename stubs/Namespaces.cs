// Namespaces the game imports but takes nothing from (outside libraries and the engine's UI and
// event modules): declared empty, compiled into the game itself since an empty namespace does
// not cross an assembly.
namespace GARVEVEX { }
namespace Norvetra { }
namespace UnityEngine.UI { }
namespace UnityEngine.Events { }
