/*
 * Pre-level panel that describes one level and lets the player pick a hero before starting it.
 * Init loads the level's JSON from Resources, fills the enemy and item rows from it, fills the
 * hero row from the unlocked heroes, marks and scrolls to the previously chosen hero, and sets the
 * localized titles. Each row is built by cloning a template cell per entry and then destroying the
 * template. ElegirHeroe stores the choice in DatosController, and Play hands the level to
 * GameController for loading before closing the panel.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class PanelPrenivelInfo : MonoBehaviour
{
    /// <summary>
    /// The level identifier as a string; it names the level JSON file and is the value FTUE
    /// compares against.
    /// </summary>
    private string _nivelAJugar;

    private DatosDeNivel _datosNivel;

    [Header("_Texts_")]
    public Text _tituloSuperior;
    public Text _tituloNivel;
    public Text _tituloEnemigos;
    public Text _tituloItems;
    public Text _tituloHeroes;

    [Header("_Panel_Enemigos_")]
    public RectTransform _rectPanelEnemigos;
    public GameObject _celdaEnemigos;

    [Header("_Panel_Objetos_")]
    public RectTransform _rectPanelObjetos;
    public GameObject _celdaObjetos;

    [Header("_Panel_HERÓES_")]
    public RectTransform _rectPanelHEROES;
    public GameObject _celdaHEROES;
    public ScrollRect _scrollRectHeroes;
    public RectTransform _scrollTransformContentHEROES;
    public RectTransform _recBackNegro;

    /// <summary>
    /// Check-mark images, one per hero cell, each renamed to its hero's name so a choice can be
    /// found by name.
    /// </summary>
    private List<Image> _validates = new List<Image>();

    /// <summary>
    /// Centres the new panel in padre by both local position and anchored position before Init
    /// runs.
    /// </summary>
    public static void FactoryCrearPanel(string nivel, GameObject prefab, GameObject padre)
    {
        GameObject panel = Instantiate(prefab, new Vector3(0f, 0f, 0), Quaternion.identity, padre.GetComponent<RectTransform>());
        panel.transform.localPosition = new Vector3(0f, 0f, 0f);

        panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);

        panel.GetComponent<PanelPrenivelInfo>().Init(nivel, padre);
    }

    #region METODOS INIT EXTERNOS
    public void Init(string nivel, GameObject padre)
    {
        //Ajustar tamaños
        UIController._instanceRef.AjustarSizeDePanelesSuperiores(_recBackNegro);


        _nivelAJugar = nivel;

        // Level "2", for example, yields the localized "nivel" word followed by " 2".
        _tituloNivel.text = CSVReader._localizacion["nivel"] + " " + _nivelAJugar ;

        //JSON Y CARGAR RECURSOS INFO DEL NIVEL ELEGIDO
        string jsonNivel = SaveLoad.LoadResourceTextfile("DatosDeNivel/", _nivelAJugar
                                                                    );
        _datosNivel = JsonUtility.FromJson<DatosDeNivel>(jsonNivel);


        RellenarPanelEnemigos();
        RellenarPanelItems();

        //RellenarPanelHeroes
        CargarHeroesDesbloqueados();
        // Must run after CargarHeroesDesbloqueados, because it searches the _validates list that
        // method fills.
        ComprobarHeroeGuardado();

        _tituloSuperior.text = CSVReader._localizacion["heroeElige"];
        _tituloEnemigos.text = CSVReader._localizacion["enemigos"].ToUpper();
        _tituloItems.text = CSVReader._localizacion["items"].ToUpper();
        _tituloHeroes.text = CSVReader._localizacion["Heroe"].ToUpper();

        ////Animacion apertura
        transform.DOPunchScale(Constantes.PANEL_PUNCH_ESCALA, 0.4f, 1, 1f);
    }

    /// <summary>
    /// Shows each enemy type once: the dictionary serves only as a set of names, so a level listing
    /// the same enemy three times gets one cell. The image sits in cell child 1, and the cell is
    /// named after the sprite.
    /// </summary>
    private void RellenarPanelEnemigos()
    {
        Dictionary<string, string> enemigosAgregados = new Dictionary<string, string>();

        for (int i = 0; i < _datosNivel._enemigos.Count; i++)
        {
            string nombreEnemigo = _datosNivel._enemigos[i]._nombre;

            if (!enemigosAgregados.ContainsKey(nombreEnemigo))
            {
                Sprite spriteEnemigo = GraficosController._instanceRef.GetSprite(nombreEnemigo);

                GameObject celda = Instantiate(_celdaEnemigos, new Vector3(0f, 0f, 0f), Quaternion.identity, _rectPanelEnemigos);
                celda.transform.localPosition = new Vector3(0f, 0f, 0f);
                celda.transform.GetChild(1).GetComponent<Image>().sprite = spriteEnemigo;
                celda.name = spriteEnemigo.name;

                enemigosAgregados.Add(nombreEnemigo, nombreEnemigo);
            }
        }

        Destroy(_celdaEnemigos);
    }

    private void RellenarPanelItems()
    {
        Dictionary<int, int> itemsAgregados = new Dictionary<int, int>();
        List<int> referenciasAMostrar = new List<int>();
        Nivel nivelUsuario = DatosController._instanceRef._datosDeUsuario.GetNivel(_nivelAJugar);

        // References 21 to 120 inclusive are unique-chest rewards and are listed only while the
        // user's record for this level says that chest is unopened; all other references are
        // always listed.
        foreach (int referencia in _datosNivel._referenciasDePremios)
        {
            //Las referencias de cofre unico solo se muestran si aun no se ha abierto
            if (referencia >= 21 && referencia <= 120)
            {
                if (!nivelUsuario.CofreUnicoAbierto)
                {
                    referenciasAMostrar.Add(referencia);
                }
            }
            else
            {
                referenciasAMostrar.Add(referencia);
            }
        }

        for (int i = 0; i < referenciasAMostrar.Count; i++)
        {
            int referencia = referenciasAMostrar[i];

            // Duplicate references are skipped, so each reward appears once, in the order it was
            // first seen.
            if (!itemsAgregados.ContainsKey(referencia))
            {
                Item item = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(referencia);

                GameObject celda = Instantiate(_celdaObjetos, new Vector3(0f, 0f, 0f), Quaternion.identity, _rectPanelObjetos);
                celda.transform.localPosition = new Vector3(0f, 0f, 0f);

                Transform imagenCelda = celda.transform.GetChild(1);

                // Runes are drawn by RunaConstructor on the cell's image child with the plain
                // Image disabled; other items show their sprite at 0.8 scale.
                if (item is Runa)
                {
                    imagenCelda.gameObject.GetComponent<Image>().enabled = false;
                    Runa runa = (Runa)item;
                    RunaConstructor.FactoryCrearRuna(imagenCelda.gameObject, runa._tipoDeRuna, runa._clase, runa._nivelDeRuna);
                }
                else
                {
                    imagenCelda.GetComponent<Image>().enabled = true;
                    imagenCelda.GetComponent<Image>().sprite = item._imagen();
                    imagenCelda.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }

                itemsAgregados.Add(referencia, referencia);
            }
        }

        Destroy(_celdaObjetos);
    }

    /// <summary>
    /// One cell per unlocked hero: child 1 shows the sprite named by the hero's name, an underscore
    /// and its ascension, and child 2 holds the lowercased element icon (child 0) and a hidden
    /// check mark (child 1). Both the cell and the check mark take the hero's name, which
    /// ElegirHeroe and ComprobarHeroeGuardado rely on.
    /// </summary>
    public void CargarHeroesDesbloqueados()
    {
        List<HeroeParametros> heroes = DatosController._instanceRef.TodosLosHeroesDesbloqueados();

        foreach (HeroeParametros heroe in heroes)
        {
            GameObject celda = Instantiate(_celdaHEROES, new Vector3(0f, 0f, 0f), Quaternion.identity, _rectPanelHEROES);
            celda.transform.localPosition = new Vector3(0f, 0f, 0f);

            Image imagenHeroe = celda.transform.GetChild(1).GetComponent<Image>();
            imagenHeroe.sprite = GraficosController._instanceRef.GetSprite(heroe._nombre + "_" + heroe._ascension);
            imagenHeroe.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
            celda.name = heroe._nombre;

            Transform panelInferior = celda.transform.GetChild(2);
            panelInferior.GetChild(0).GetComponent<Image>().sprite = GraficosController._instanceRef.GetSprite(heroe._elemento.ToString().ToLower());

            Image validate = panelInferior.GetChild(1).GetComponent<Image>();
            validate.name = heroe._nombre;
            _validates.Add(validate);
            validate.enabled = false;
        }

        Destroy(_celdaHEROES);
    }

    private void ComprobarHeroeGuardado()
    {
        // Nothing is marked when no hero has been saved; otherwise the first check mark carrying
        // the saved name is shown and the row scrolls to its cell, two parents up from the check
        // mark.
        if (DatosController._instanceRef.HeroeAJugar != null && DatosController._instanceRef.HeroeAJugar != string.Empty)
        {
            foreach (Image validate in _validates)
            {
                if (validate.name == DatosController._instanceRef.HeroeAJugar)
                {
                    validate.enabled = true;
                    MoverScrollHeroes(validate.gameObject.transform.parent.gameObject.transform.parent.gameObject);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Turns the cell's sibling index into a horizontal scroll position: with 5 content children
    /// the last index is 4, so index 3 gives 0.75, while index 1 gives 0.25, which is under the
    /// 0.2501 threshold and snaps to 0, leaving the row at its start.
    /// </summary>
    private void MoverScrollHeroes(GameObject objetoAApuntar)
    {
        int ultimoIndice = _scrollTransformContentHEROES.transform.childCount - 1;

        float posicion = (float)objetoAApuntar.GetComponent<RectTransform>().GetSiblingIndex() / ultimoIndice;
        float umbral = 1f / ultimoIndice;
        umbral += 0.0001f;

        if (posicion <= umbral)
        {
            posicion = 0f;
        }

        _scrollRectHeroes.horizontalNormalizedPosition = posicion;
    }
    #endregion

    #region BUTTONS
    /// <summary>
    /// go must be a hero cell: its check mark is reached as child 2 then child 1, and its name, the
    /// hero's name, becomes the saved hero. Every other check mark is cleared first so only one
    /// shows.
    /// </summary>
    public void ElegirHeroe(GameObject go)
    {
        SoundController._instanceRef.PlayBotonUIBasico();

        foreach (Image validate in _validates)
        {
            validate.enabled = false;
        }

        go.transform.GetChild(2).GetChild(1).GetComponent<Image>().enabled = true;
        DatosController._instanceRef.HeroeAJugar = go.name;
    }

    public void Cerrar()
    {
        SoundController._instanceRef.PlayBotonUICerrarPanel();
        Destruir();
    }

    private void Destruir()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Disables the event system so no further UI input arrives while the scene loads, records the
    /// level on the user data, starts loading it, uploads analytics and FTUE steps, then closes the
    /// panel.
    /// </summary>
    public void Play()
    {
        UIController._instanceRef._eventSystem.enabled = false;
        DatosController._instanceRef._datosDeUsuario._nivelAJugar = _nivelAJugar;
        GameController._instanceRef.CargarEscena(_nivelAJugar);
        AnaliticsController.UploadDeltaDNA();
        FTUE();
        Cerrar();
    }

    public void CrearPanelElementos()
    {
        GameController._instanceRef.CrearPanelElementosInformativos();
    }
    #endregion

    /// <summary>
    /// Only levels "2", "3" and "4" record FTUE steps, two each through PasoFTUE; any other level
    /// changes nothing.
    /// </summary>
    private void FTUE()
    {
        if (_nivelAJugar == "2")
        {
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_play_1");
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Empieza_carga_3");
        }
        else if (_nivelAJugar == "3")
        {
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_play_2");
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Empieza_carga_5");
        }
        else if (_nivelAJugar == "4")
        {
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_play_3");
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Empieza_carga_7");
        }
    }

    /// <summary>
    /// Empties the list of check-mark references when the panel goes away.
    /// </summary>
    private void OnDestroy()
    {
        _validates.Clear();
    }
}
