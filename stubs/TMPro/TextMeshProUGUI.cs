// Stand-in for TextMesh Pro (TMPro): the scripts only import the namespace.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic { }
}
