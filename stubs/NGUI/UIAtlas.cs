// Stand-in for NGUI's UIAtlas: the texture atlas a UISprite draws from. The art is missing, so an atlas
// is a blank asset known by its name only.
public class UIAtlas : UnityEngine.Object
{
}
