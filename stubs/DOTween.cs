// Stand-in for the DOTween tween library: the scripts import its namespace and use nothing of it.
namespace DG.Tweening
{
}
