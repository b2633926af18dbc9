/*
 * Draws an arrow that trails the player, faces where the player faces, and fades in with how
 * strongly the player moves. It is fully hidden once the level ends. Start finds the player and
 * its Navegacion component, so a PlayerController must exist in the scene by then.
 */
using UnityEngine;

public class FlechaDeDireccionPlayer : MonoBehaviour {

    public GameObject _spriteGO;
    public SpriteRenderer _sprite;
    private PlayerController _playerController;
    private Navegacion _navegacionScript;
    private CharacterController _characterController;
    private GameController _gameController;
    private Color _color;

    private void Awake()
    {
        
    }

    private void Start()
    {
        _gameController = GameController._instanceRef;
        _playerController = GameObject.FindObjectOfType<PlayerController>();
        _navegacionScript = _playerController.gameObject.GetComponent<Navegacion>();
        _characterController = _playerController.GetComponent<CharacterController>();
        transform.position = _playerController._myTransform.position;

        // Starts fully transparent, so the arrow shows only once movement raises the alpha.
        Color colorStart = new Color(1, 1, 1, 0);
        _sprite.color = colorStart;

    }

    void Update ()
    {
        
        if (_gameController._estadoDeJuego== GameController.ESTADO_DE_JUEGO.FINALNIVEL){
            _color = new Color(1, 1, 1, 0);
            _sprite.color = _color;
        }
        else{
            // A factor of deltaTime*10 closes about 16% of the gap each frame at 60 fps, so the
            // arrow lags slightly behind the player.
            transform.position = Vector3.Lerp(transform.position, _playerController._myTransform.position, Time.deltaTime * 10);
            gameObject.transform.forward = _playerController.transform.forward;

            // Alpha eases toward the length of Move. At 60 fps t is about 0.033, so moving from 0
            // toward a magnitude of 1 the alpha gains about 3% of the remaining gap each frame.
            float alfa = Mathf.Lerp(_sprite.color.a, _navegacionScript.Move.magnitude, Time.deltaTime / 0.5f);


            _color = new Color(1, 1, 1, alfa);
            _sprite.color = _color;
        }
        
    }
}
