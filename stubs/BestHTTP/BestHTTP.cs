// Stand-in for BestHTTP: the game's files import the namespace but send no request through it, so
// it holds only an internal marker class (web requests go through WWW / UnityWebRequest).
namespace BestHTTP { static class ImportedOnly { } }
