// Stand-in for the engine's UI namespace, which DinoC.cs imports and does not use.
namespace UnityEngine.UI { }
