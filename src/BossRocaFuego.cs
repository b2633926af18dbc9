/*
 * Spawns an impact effect for a boss when the player is within the melee range reported by the
 * Enemigo component on the same GameObject. The effect is placed at the position of the
 * PlayerController on the Player object, which Start finds.
 */
using UnityEngine;

public class BossRocaFuego : MonoBehaviour {

    public ParticleSystem _particulaImpactoGO;
    private Enemigo _enemigo;
    private PlayerController _playerController;
    private Transform _transPlayer;
    private void Awake()
    {
        _enemigo = GetComponent<Enemigo>();
        
    }

	// Use this for initialization
	void Start () {
        _playerController = GameObject.Find("Player").GetComponent<PlayerController>();
        _transPlayer = _playerController._myTransform;
    }
	
    
    void PlayParticulasImpacto()
    {
        Debug.Log("paspoaispodiuoisdufapoisdfupaoisudfpoaisudfoaisdhfaskdfha");
        if (_enemigo.EsAlcanceCuerpoACuerpo(_enemigo._playerTransform, _enemigo._distanciaDeAtaque))
        {
            Debug.Log("PlayParticulasImpacto Roca");
            // The effect appears 2 units above the player's position; for example, a player at (4,
            // 0, 7) gets it at (4, 2, 7).
            Vector3 spawnPosition = new Vector3(_transPlayer.position.x,
                       _transPlayer.position.y + 2, _transPlayer.position.z);
            Instantiate(_particulaImpactoGO,spawnPosition, Quaternion.identity);
        }
    }
}
