/*
 * Sets up a level when its scene starts. Start sets the play state and background music, then
 * collects every Enemigo and Cofre in the scene. It loads the level's JSON, named after the
 * current scene, and applies per-enemy stats. It splits the prize references into large and small
 * pools and gives each chest a distinct prize, then may spawn a mission chest. GetUnPremioDeNivel
 * also draws from whatever remains in the small pool.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

public class ConstructorDeNivel : MonoBehaviour
{
    DatosDeNivel _datosNivel;
    public GameObject _cofreDeMisionPrefab;
    public static ConstructorDeNivel _instanceRef;
    List<Enemigo> _enemigosEscenaList = new List<Enemigo>();
    public List<int> _premiosChicos = new List<int>();
    public List<int> _premiosGrandes = new List<int>();
    List<Cofre> _cofresEscenaList = new List<Cofre>();

    private void Awake()
    {
        // Keeps the first instance; a second constructor in the scene does not replace it.
        if (_instanceRef == null)
            _instanceRef = this;

        _datosNivel = new DatosDeNivel();
        GeneradorParticulaController.Initialize();
        NavMesh.pathfindingIterationsPerFrame = 500;
    }

    void Start()
    {
        GameController._instanceRef._estadoDeJuego = GameController.ESTADO_DE_JUEGO.PLAYNIVEL;
        NavMesh.pathfindingIterationsPerFrame = 500;
        SoundController._instanceRef.PlayBackgroundGameplayAleatorio();
        // Enemies must be collected before stats are applied, and chests must be collected after
        // the prizes are split. GameController's enemy counts are taken here, before
        // AsignarValoresAEnemigos empties the list.
        RecuperarEnemigosDeEscena();
        CargarDatosDeNivel();
        AsignarValoresAEnemigos();
        SepararPremios();
        RecuperarCofresDeEscena();
        AsignarPremioACofre();
        ComprobarCofreDeMision();
    }

    void RecuperarEnemigosDeEscena()
    {
        _enemigosEscenaList = FindObjectsOfType<Enemigo>().ToList();
        GameController._instanceRef._numeroDeEnemigosEnNivel = _enemigosEscenaList.Count;
        GameController._instanceRef._numeroDeEnemigosEnNivelInicial = _enemigosEscenaList.Count;
    }

    void CargarDatosDeNivel()
    {
        string json = SaveLoad.LoadResourceTextfile("DatosDeNivel/", SceneManagerCustom.GetNombreEscenaActualSTATIC());
        _datosNivel = JsonUtility.FromJson<DatosDeNivel>(json);
    }

    void AsignarValoresAEnemigos()
    {
        // Each data entry matches the first remaining scene enemy whose name its _nombre contains;
        // for example, an entry "Lobo (1)" matches an object named "Lobo". The matched enemy is
        // removed, so it can't take a second entry, and entries with no match are ignored.
        for (int i = 0; i < _datosNivel._enemigos.Count; i++)
        {
            for (int j = 0; j < _enemigosEscenaList.Count; j++)
            {
                if (_datosNivel._enemigos[i]._nombre.Contains(_enemigosEscenaList[j].name))
                {
                    _enemigosEscenaList[j].MaxVida = _datosNivel._enemigos[i].Vida;
                    _enemigosEscenaList[j]._currVida = _datosNivel._enemigos[i].Vida;
                    _enemigosEscenaList[j]._damage = _datosNivel._enemigos[i].Damage;
                    _enemigosEscenaList[j]._damageEspecial = _datosNivel._enemigos[i].DamageAtaqueEspecial;
                    _enemigosEscenaList[j]._distanciaDeAtaque = _datosNivel._enemigos[i].DistanciaDeAtaque;
                    _enemigosEscenaList[j]._distanciaDeParado = _datosNivel._enemigos[i].DistanciaDeParado;
                    _enemigosEscenaList[j].Tipo = _datosNivel._enemigos[i]._tipo;
                    _enemigosEscenaList[j]._experienciaParaHeroe = _datosNivel._enemigos[i].ExperienciaParaHeroe;
                    _enemigosEscenaList.RemoveAt(j);
                    break;
                }
            }
        }
    }

    void SepararPremios()
    {
        foreach (int referencia in _datosNivel._referenciasDePremios)
        {
            // The range is inclusive: 21 and 120 go to the large pool, while 20 or 121 go to the
            // small one.
            if (referencia >= 21 && referencia <= 120)
            {
                _premiosGrandes.Add(referencia);
            }
            else
                _premiosChicos.Add(referencia);
        }
    }

    void RecuperarCofresDeEscena()
    {
        _cofresEscenaList = FindObjectsOfType<Cofre>().ToList();
        GameController._instanceRef._numeroDeCofresEnNivel = _cofresEscenaList.Count;
    }

    void AsignarPremioACofre()
    {
        // Prizes are drawn without replacement, so each chest gets a different reference. Each
        // pool must hold at least as many references as there are chests of its size, because
        // indexing an empty list throws.
        foreach (Cofre cofre in _cofresEscenaList)
        {
            int referencia = 1;
            if (cofre._cofreGrande)
            {
                int indice = Random.Range(0, _premiosGrandes.Count);
                referencia = _premiosGrandes[indice];
                _premiosGrandes.RemoveAt(indice);
            }
            else
            {
                int indice = Random.Range(0, _premiosChicos.Count);
                referencia = _premiosChicos[indice];
                _premiosChicos.RemoveAt(indice);
            }
            cofre.Premio = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(referencia);
        }
    }

    /// <summary>
    /// Removes a random reference from the small pool and returns a copy of its item; the pool must
    /// not be empty.
    /// </summary>
    public Item GetUnPremioDeNivel()
    {
        int indice = Random.Range(0, _premiosChicos.Count);
        int referencia = _premiosChicos[indice];
        _premiosChicos.RemoveAt(indice);
        return DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(referencia);
    }

    private void OnDestroy()
    {
        // Cleared so that a constructor in a later scene can register in Awake.
        _instanceRef = null;
    }

    void ComprobarCofreDeMision()
    {
        if (DatosController._instanceRef._datosDeUsuario.EsHoraDeCofreMision())
        {
            Transform punto = GameObject.Find("puntoDeInstanciadoDeCofreDeMision").GetComponent<Transform>();
            GameController._instanceRef.CrearPrefab(_cofreDeMisionPrefab, punto.position);
        }
    }
}
