// Stand-in for namespaces that the game's files only import (`using Requests;` ...) and never take
// anything from. A namespace only exists in a referenced assembly through a type, so each holds
// one internal marker class that the game cannot see.
namespace Requests { static class ImportedOnly { } }
