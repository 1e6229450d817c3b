// Stands in for the DOTween library (DG.Tweening): ObjectMovement.cs imports the namespace and uses nothing from it.
namespace DG.Tweening
{
}
