// Stand-in for the DOTween plug-in: only its namespace, which the game names in a using but never calls.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
