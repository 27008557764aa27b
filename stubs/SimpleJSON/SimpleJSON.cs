// Stand-in for SimpleJSON: the game's files import the namespace but parse nothing with it, so it
// holds only an internal marker class.
namespace SimpleJSON { static class ImportedOnly { } }
