// Stand-in for the DOTween library's namespaces. The scripts import DG.Tweening and
// DG.Tweening.Core but call nothing in them; these markers only make the namespaces exist.
namespace DG.Tweening
{
    public static class DOTween { }
}

namespace DG.Tweening.Core
{
    public static class DOTweenSettings { }
}
