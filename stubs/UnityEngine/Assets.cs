// Stand-in for UnityEngine.Texture, Texture2D, Sprite and Font: blank assets.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture { }

    public class Sprite : Object { }
    public class Font : Object { }
}
