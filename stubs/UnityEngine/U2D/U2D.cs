// Stand-in for UnityEngine.U2D (sprite atlases): the game only imports the namespace, so it holds an
// internal marker class.
namespace UnityEngine.U2D { static class ImportedOnly { } }
