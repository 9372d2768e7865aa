using UnityEngine;

namespace Common
{
    /// <summary>
    /// Sprites by name from Resources, each loaded once and kept.
    /// </summary>
    public class SpritesManager
    {
        private static System.Collections.Generic.Dictionary<string, Sprite> m_sprites = new System.Collections.Generic.Dictionary<string, Sprite>();

        public static Sprite GetSprite_Static(string name)
        {
            Sprite sprite;
            if (!m_sprites.TryGetValue(name, out sprite))
            {
                sprite = Resources.Load<Sprite>(name);
                m_sprites[name] = sprite;
            }
            return sprite;
        }
    }
}
