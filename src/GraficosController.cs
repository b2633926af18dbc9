/*
 * Gathers sprites from five inspector lists into one dictionary keyed by name when the first
 * instance wakes, so other code can fetch any sprite by name through the static _instanceRef.
 */
using System.Collections.Generic;
using UnityEngine;

public class GraficosController : MonoBehaviour {
    public static GraficosController _instanceRef;
    public List<Sprite> _sprites = new List<Sprite>();
    public List<Sprite> _spritesEmigos = new List<Sprite>();
    public List<Sprite> _spritesHeroes = new List<Sprite>();
    public List<Sprite> _spritesTienda = new List<Sprite>();
    public List<Sprite> _spritesGenerales = new List<Sprite>();

    /// <summary>
    /// Keys are Sprite.name. Dictionary.Add throws ArgumentException if two sprites in any of the
    /// lists share a name, which stops the rest of Awake.
    /// </summary>
    private Dictionary<string, Sprite> _dicDeSprites;


    void Awake () {
        // Only the first instance fills the dictionary; a later instance leaves _dicDeSprites
        // unset and is not destroyed.
        if (_instanceRef == null){
            _instanceRef = this;
            _dicDeSprites = new Dictionary<string, Sprite>();

            foreach (Sprite s in _sprites){
                _dicDeSprites.Add(s.name, s);
            }

            foreach (Sprite s in _spritesHeroes){
                _dicDeSprites.Add(s.name, s);
            }

            foreach (Sprite s in _spritesEmigos){
                _dicDeSprites.Add(s.name, s);
            }

            foreach (Sprite s in _spritesTienda)
            {
                _dicDeSprites.Add(s.name, s);
            }

            foreach (Sprite s in _spritesGenerales)
            {
                _dicDeSprites.Add(s.name, s);
            }

        }
	}

    /// <summary>
    /// Returns null for an unknown name instead of throwing, so callers must check the result.
    /// </summary>
    public Sprite GetSprite(string nombreSprite) {
        Sprite sprite = null;
        if (_dicDeSprites.ContainsKey(nombreSprite)){
             sprite = _dicDeSprites[nombreSprite];
        }
        return sprite;
    }

}
