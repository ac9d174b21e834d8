// Stand-in for UnityEngine.Timeline: the scripts only import the namespace.
namespace UnityEngine.Timeline
{
    public class TimelineAsset : Object { }
}
