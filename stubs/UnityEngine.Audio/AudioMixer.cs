// Stand-in for UnityEngine.Audio: the scripts only import the namespace.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}
