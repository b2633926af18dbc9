/*
 * Tracks every enemy in the scene, works out which are near the player, and applies combat damage
 * in both directions. Awake gives each Enemigo it finds a numeric ID from 1 upward and stores it
 * in two dictionaries. Start looks up the Player object and starts a coroutine that, every 0.1
 * seconds, moves enemies into or out of the nearby list by distance. The nearby list drives the
 * current target (the closest nearby enemy), area damage, hit reactions and stuns. Damage is
 * scaled by a critical bonus and an elemental advantage before it reaches the target's
 * DecreasedVida.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GlobalBattleManager : MonoBehaviour
{
    //Instance pattern
    public static GlobalBattleManager _instanceRef = null;

    //Componentes
    private int _currentID;
    private GameController _gameController;
    private PlayerController _playerController;
    private UserManager _userManager;
    private Transform _transformPlayer;
    //Enemigos
    [SerializeField]
    private Dictionary<int, Enemigo> _enemigos = new Dictionary<int, Enemigo>();
    private Dictionary<int, Transform> _transformsEnemigos = new Dictionary<int, Transform>();
    /// <summary>
    /// IDs of enemies within _distanciaDeChekeo (10 units) of the player, with no duplicates;
    /// rebuilt by distance every 0.1 seconds.
    /// </summary>
    [SerializeField]
    private List<int> _enemigosCercanos = new List<int>();
    /// <summary>
    /// Closest nearby enemy, or null when the nearby list is empty; refreshed whenever the list
    /// changes and whenever GetEnemigoActual is called.
    /// </summary>
    public Transform _transformEnemigoActual;
    /// <summary>
    /// Stuns reach only nearby enemies closer than 4 units, a subset of the 10-unit radius that
    /// fills the nearby list.
    /// </summary>
    private float _distanciaDeEstuneo = 4.0f;
    private float _distanciaDeChekeo = 10.0f;

    void Awake()
    {
        _instanceRef = this;

        // IDs start at 1 and grow by one per registered enemy; removed IDs are never handed out
        // again.
        _currentID = 1;
        Enemigo[] enemigos = FindObjectsOfType<Enemigo>();
        foreach (Enemigo enemigo in enemigos)
        {
            SetEnemigo(enemigo);
        }

        _gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

	// Use this for initialization
	void Start () {
        // Looked up by name; if the scene has no object called Player, GetComponent is called on
        // null and throws here.
        _transformPlayer = GameObject.Find("Player").GetComponent<Transform>();
        _playerController = GameObject.Find("Player").GetComponent<PlayerController>();
        _userManager = _playerController.gameObject.GetComponent<UserManager>();

        StartCoroutine("EjecutarChekeoDeProximidad");
	}

    private void ActualizarTransformEnemigoActual()
    {
        if (_enemigosCercanos.Count > 0)
            _transformEnemigoActual = (GetEnemigoActual()).transform;
        else
            _transformEnemigoActual = null;
    }

    public void AddEnemigoCercanos(int id)
    {
        if (!_enemigosCercanos.Contains(id))
        {
            _enemigosCercanos.Add(id);
            ActualizarTransformEnemigoActual();
        }
    }

    public void BorrarEnemigoCercano(int id)
    {
        if (_enemigosCercanos.Contains(id))
        {
            _enemigosCercanos.Remove(id);
            ActualizarTransformEnemigoActual();
        }
    }

    /// <summary>
    /// Recomputes the closest nearby enemy on every call and also stores its transform in
    /// _transformEnemigoActual; returns null when nothing is near.
    /// </summary>
    public Enemigo GetEnemigoActual()
    {
        Enemigo enemigo = null;
        if (_enemigosCercanos.Count > 0)
        {
            enemigo = CalcularEnemigoMasCercano();
            _transformEnemigoActual = enemigo.transform;
        }
        return enemigo;
    }

    /// <summary>
    /// Linear scan over the nearby IDs that keeps the smallest player distance; on a tie the
    /// earlier ID in the list wins because the comparison is strict.
    /// </summary>
    private Enemigo CalcularEnemigoMasCercano()
    {
        Enemigo enemigo = null;
        float distanciaMasCorta = Mathf.Infinity;
        foreach (int idEnemigo in _enemigosCercanos)
        {
            Enemigo candidato = GetEnemigo(idEnemigo);
            float distancia = Vector3.Distance(candidato.transform.position, _transformPlayer.position);
            if (distancia < distanciaMasCorta)
            {
                enemigo = candidato;
                distanciaMasCorta = distancia;
            }
        }
        return enemigo;
    }

	/// <summary>
	/// Counts the hit on the player's UserManager, then applies elemental scaling with the player
	/// as the attacked side. A boosted hit of 20 becomes 20 + 20 × 1.5 = 50.
	/// </summary>
	public void AplicarDamageAPlayer(float damage, Constantes.TIPO_ELEMENTO elementoEnemigo, bool esMagico)
    {
        _playerController._userManager._numeroDeGolpes++;        
           bool esAumentado = false;
         float dañoAAplicar =damage;
        if (AumentoDeDamagePorElemento(_playerController._userManager.Elemento, elementoEnemigo))
        {
         esAumentado = true;
            dañoAAplicar += dañoAAplicar * 1.5f;
            
        }


        _playerController.DecreasedVida(dañoAAplicar, esAumentado,esMagico);

    }

    public Enemigo GetEnemigo(int id)
    {
        Enemigo enemigo = null;
        if (_enemigos.ContainsKey(id))
        {
            enemigo = _enemigos[id];
        }
        return enemigo;
    }

    public void SetEnemigo(Enemigo enemigo)
    {
        enemigo.SetID(_currentID);

        _enemigos.Add(_currentID, enemigo);
        _transformsEnemigos.Add(_currentID, enemigo.gameObject.transform);
        _currentID++;
    }

    /// <summary>
    /// Drops the enemy from the nearby list first, which also refreshes the current target, and
    /// then removes it from both dictionaries.
    /// </summary>
    public void BorrarEnemigoVencido(int id)
    {
        BorrarEnemigoCercano(id);
        _enemigos.Remove(id);
        _transformsEnemigos.Remove(id);
    }


    public void MagiaSlot0()
    {
        if (GetEnemigoActual() != null)
        {
            GetEnemigoActual().CurrentState = Enemigo.ENEMY_STATE.TAKEDAMAGE;
        }  
    }

    // ESTE EVENTO SE DISPARA EN UN ANIMATION EVENT DE LA ANIMACIÓN: TAKEDOUBLESLASH o TAKESTRIKE
    public void AnimacionTakeDamageAEnemigo()
    {
        if (GetEnemigoActual() != null)
        {
            foreach (int idEnemigo in _enemigosCercanos)
            {
                Enemigo enemigo = GetEnemigo(idEnemigo);
                enemigo.CurrentState = Enemigo.ENEMY_STATE.TAKEDAMAGE;      
            }
        }
    }

    public void DamageToEnemysArea(float damage, Constantes.TIPO_ELEMENTO elementoHeroe, bool esCritico, float damageCritico)
    {
        // Iterates over a copy, so enemies removed from _enemigosCercanos while damage is applied
        // don't break the loop.
        foreach (int idEnemigo in _enemigosCercanos.ToArray())
        {
            Enemigo enemigo = GetEnemigo(idEnemigo);
            AplicarDamageAEnemigo(enemigo, damage, elementoHeroe, esCritico, damageCritico);
        }

    }

    public void AplicarDamageAEnemigo(Enemigo enemigo, float damage, Constantes.TIPO_ELEMENTO elementoHeroe, bool esCritico, float damageCritico)
    {
        if (enemigo != null)
        {
            bool esAumentado = false;
            bool haSidoCritico = false;
            float dañoAAplicar = damage;

            // Critical and elemental bonuses stack. With damageCritico 0.5, 10 damage becomes 15,
            // and an elemental advantage then makes it 15 + 22.5 = 37.5.
            if (esCritico) {
                haSidoCritico = true;
                dañoAAplicar += dañoAAplicar *  damageCritico;
            }

            if (AumentoDeDamagePorElemento(enemigo.Tipo, elementoHeroe))
            {
                esAumentado = true;
                dañoAAplicar = dañoAAplicar + dañoAAplicar * 1.5f;
            }
            FloatingTextController.CreateFloatingPopUpConTodo(dañoAAplicar, enemigo.transform, esAumentado, haSidoCritico);
            enemigo.DecreasedVida(dañoAAplicar);

        }   
    }

    private bool AumentoDeDamagePorElemento(Constantes.TIPO_ELEMENTO tipoAtacado, Constantes.TIPO_ELEMENTO tipoAtacante)
    {
        //"Neutro = 0,Fuego, Agua, Aire, Tierra";
        if (tipoAtacante == Constantes.TIPO_ELEMENTO.Neutro)
            return false;

        bool esAumentado = false;

        // Following the order in the comment above, each element beats the next one. Fuego (1)
        // becomes 2, so Fuego attacking Agua is boosted, and Agua (2) becomes 3, so it beats Aire.
        int tipoQueAtacaAlEnemigo = (int)tipoAtacante;
        tipoQueAtacaAlEnemigo++;
        // Tierra wraps round to Fuego; Oscuro stays outside the cycle.
        if (tipoQueAtacaAlEnemigo == 5)
            tipoQueAtacaAlEnemigo = (int)Constantes.TIPO_ELEMENTO.Fuego;


        if(tipoQueAtacaAlEnemigo == (int)tipoAtacado)
        esAumentado=true;


        return esAumentado;
    }

    public void ParalizarEnemigosCercanos(float tiempo)
    {
        foreach (int idEnemigo in _enemigosCercanos.ToArray())
        {
            Enemigo enemigo = GetEnemigo(idEnemigo);
            // Only enemies already in the nearby list are checked, and of those only the ones
            // within _distanciaDeEstuneo are paralysed.
            if (Vector3.Distance(_transformPlayer.position, enemigo._myTransform.position) <= _distanciaDeEstuneo)
            {
                enemigo.Paralizar(tiempo);
            }
        }
    }

    public void CrearPrefabCajaItem(Vector3 posicion, float probabilidad) 
    {
        _gameController.CrearCajaItem(posicion, probabilidad);
    }

    public void CrearLlaveFinal(Vector3 posicion)
    {
        _gameController.CrearLlaveFinal(posicion);
    
    }

    public void CrearPrefab(GameObject prefab, Vector3 posicion)
    {
        _gameController.CrearPrefab(prefab, posicion);
    }

    public void AddExperienciaDeNivel(int experiencia) 
    {
        _gameController.ExperienciaDeNivel = experiencia;
    }

    /// <summary>
    /// Visits every registered enemy on each tick. AddEnemigoCercanos and BorrarEnemigoCercano
    /// ignore IDs that are already in or already out of the list, so the current target is only
    /// recomputed on a change.
    /// </summary>
    private void ChekeoDeProximidad() 
    {
        foreach (KeyValuePair<int, Enemigo> kvp in _enemigos)
        {
            if (Vector3.Distance(_transformPlayer.position, kvp.Value.transform.position) < _distanciaDeChekeo)
            {
                AddEnemigoCercanos(kvp.Key);
            }
            else {
                BorrarEnemigoCercano(kvp.Key);
            }
        }
    }

    private IEnumerator EjecutarChekeoDeProximidad() 
    {
        while (true) 
        {
            this.ChekeoDeProximidad();
            yield return new WaitForSeconds(0.1F);
        }
    }
}
