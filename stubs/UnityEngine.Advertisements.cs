// Stand-in for Unity Ads (UnityEngine.Advertisements): an empty placeholder; the game names the namespace and calls nothing in it.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
