// Stand-in for DOTween's inner namespaces (DG.Tweening.Core, DG.Tweening.Plugins.Options), which the
// game only imports; each holds an internal marker class so the namespace exists.
namespace DG.Tweening.Core { static class ImportedOnly { } }
namespace DG.Tweening.Plugins.Options { static class ImportedOnly { } }
