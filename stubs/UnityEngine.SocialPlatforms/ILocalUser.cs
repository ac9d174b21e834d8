// Stand-in for UnityEngine.SocialPlatforms: the scripts only import the namespace.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { }
}
