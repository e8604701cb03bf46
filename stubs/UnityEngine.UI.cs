// Stand-in for the engine's UI module (namespace UnityEngine.UI): a Text only holds its string.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
