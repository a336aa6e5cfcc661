// Stand-in for ElephantSDK, DOTween and Unity Ads: empty namespaces named in using lines.
namespace ElephantSDK
{
}

namespace DG.Tweening
{
}

namespace UnityEngine.Advertisements
{
}
