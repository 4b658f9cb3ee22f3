// Stand-in for Unity's namespaces that the game's scripts import and do not use.
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.UI { }
namespace UnityEngine.EventSystems { }
