/*
 * Popup that lets the player spend three kinds of experience tome, with item references 602, 603
 * and 604, on one hero. The factory calls Init right after instantiation; Init fills the title,
 * level, experience bar, stock counts and per-tome experience text, and creates a looping UI audio
 * source. Each button checks stock, decrements it and runs EjecutarPocionExperiencia. That method
 * records the starting bar state, applies the experience in user data, animates the bar lap by
 * lap, refreshes the labels and the hero sheet, and reports the use to analytics. Closing raises
 * the UI refresh event and saves user data before destroying the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class PopTomosExperiencia : MonoBehaviour {

    /// <summary>
    /// Cached in Init. Every later method that uses it relies on Init having run first.
    /// </summary>
    DatosController _datosController;

    public Text _textTitulo;

    public Text _textCantidad0;
    public Text _textCantidad1;
    public Text _textCantidad2;

    public Text _textDescripcion0;
    public Text _textDescripcion1;
    public Text _textDescripcion2;

    public Image _barraExp; // Barra de experiencia del héroe

    public Text _textoNivel;

    public Text _textoExperiencia;

    HeroeParametros _heroeParam;
    FichaHeroe _fichaHeroe;

    public AudioClip _audioCountBar;
    AudioSource _audioCountBarSource;

    public RectTransform _recBackNegro;

    public static void FactoryCrearPanel(GameObject prefab, GameObject padre, HeroeParametros heroeParam, FichaHeroe ficha)
    {
        GameObject panel;
        panel = Instantiate(prefab, new Vector3(1, 1, 0), Quaternion.identity, padre.GetComponent<RectTransform>());
        panel.transform.localPosition = new Vector3(0, 0, 0);
        panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        panel.GetComponent<PopTomosExperiencia>().Init(heroeParam, ficha);
    }

    public void Init(HeroeParametros heroeParam, FichaHeroe ficha)
    {
        UIController._instanceRef.AjustarSizeDePanelesSuperiores(_recBackNegro);
        _datosController = DatosController._instanceRef;
        _textTitulo.text = CSVReader._localizacion["POP_POCIONES_EXP_TITULO"];
        _heroeParam = heroeParam;
        _fichaHeroe = ficha;
        _textoNivel.text = CSVReader._localizacion["POP_FICHAHEROE_NIVEL"] + " " + _heroeParam._nivelHeroe.ToString();        
        _barraExp.fillAmount = _datosController.GetPorcentajeExperienciaActual(_heroeParam._nombre);
        // Shown as current experience over the experience the current level requires, for example
        // "120/300".
        _textoExperiencia.text = _heroeParam.Experiencia.ToString() + "/" + Constantes.GetExperienciaPorNivelDeHeroe(_heroeParam._nivelHeroe);
        Refrescar();

        // The description is set only when the item is a Pocion. Otherwise the label keeps its
        // prefab text.
        Item itemAux = _datosController._datosDeUsuario._inventario.GetItemConReferencia(602);

        if (itemAux is Pocion)
        {
            Pocion pocion0 = (Pocion)itemAux;

            _textDescripcion0.text = "+" + pocion0.PuntosDeExperiencia.ToString() + " EXP";
        }

        Item itemAux1 = _datosController._datosDeUsuario._inventario.GetItemConReferencia(603);

        if (itemAux1 is Pocion)
        {
            Pocion pocion1 = (Pocion)itemAux1;

            _textDescripcion1.text = "+" + pocion1.PuntosDeExperiencia.ToString() + " EXP";
        }

        Item itemAux2 = _datosController._datosDeUsuario._inventario.GetItemConReferencia(604);

        if (itemAux2 is Pocion)
        {
            Pocion pocion2 = (Pocion)itemAux2;

            _textDescripcion2.text = "+" + pocion2.PuntosDeExperiencia.ToString() + " EXP";
        }

        InitAudio();

        gameObject.transform.DOPunchScale(Constantes.PANEL_PUNCH_ESCALA, 0.4f, 1, 1);
    }

    void InitAudio()
    {
        GameObject padre = gameObject;
        // The source lives on this panel in the UI bus. It is quiet and looping so it sounds for
        // as long as the bar fills, between the Play and Stop callbacks.
        _audioCountBarSource = SoundController.CrearAudioSourceEFXDesdeCLip(padre, _audioCountBar, SoundController.TIPO_BUS.UI);

        _audioCountBarSource.volume = 0.2f;
        _audioCountBarSource.loop = true;
    }

    public void Refrescar()
    {
        // Expects the inventory to return an entry for each reference, even with a count of zero.
        _textCantidad0.text = _datosController._datosDeUsuario._inventario.GetItemConReferencia(602)._cantidad().ToString();
        _textCantidad1.text = _datosController._datosDeUsuario._inventario.GetItemConReferencia(603)._cantidad().ToString();
        _textCantidad2.text = _datosController._datosDeUsuario._inventario.GetItemConReferencia(604)._cantidad().ToString();
        _textoExperiencia.text = _heroeParam.Experiencia.ToString() + "/" + Constantes.GetExperienciaPorNivelDeHeroe(_heroeParam._nivelHeroe);
    }

    public void Cerrar()
    {
        SoundController._instanceRef.PlayBotonUICerrarPanel();
        // The refresh event fires before the panel is destroyed, so other UI picks up the spent
        // tomes and the new hero level.
        EventManagerCustom.UIActualizarElementoConDatosDeUsuarioMethod();

        Destruir();
    }

    void Destruir()
    {
        // Saving here persists every decrement and experience gain made while the popup was open.
        DatosController._instanceRef.SaveDatosDeUsuario();
        Destroy(gameObject);
    }

    /// <summary>
    /// Botones para subir experiencia mediante tomos.
    /// </summary>

    #region // Region Tomos Exp.


    public void AccionBoton0()
    {
        SoundController._instanceRef.PlayBotonUIBasico();

        Pocion tomo = DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia(602);

        // With zero stock, nothing is consumed. The close sound plays and a floating message with
        // the tome's name appears over this panel.
        if (tomo._cantidad > 0)
        {
            // Stock is decremented before the experience is applied; both steps use the same
            // reference.
            ActualizarTomos(602);
            EjecutarPocionExperiencia(602);
            
        }
        else
        {
            SoundController._instanceRef.PlayBotonUICerrarPanel();
            string textoAux = CSVReader._localizacion["TEXTO_FLOATANTE_NO_TOMOS"];
            FloatingTextController.CreateFloatingTextGenerico(textoAux + " " + tomo._nombre, transform);
        }
    }

    public void AccionBoton1()
    {
        SoundController._instanceRef.PlayBotonUIBasico();

        Pocion tomo = DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia(603);

        if (tomo._cantidad > 0)
        {
            ActualizarTomos(603);
            EjecutarPocionExperiencia(603);
        }
        else
        {
            SoundController._instanceRef.PlayBotonUICerrarPanel();
            string textoAux = CSVReader._localizacion["TEXTO_FLOATANTE_NO_TOMOS"];
            FloatingTextController.CreateFloatingTextGenerico(textoAux + " " + tomo._nombre, transform);
        }
    }

    public void AccionBoton2()
    {
        SoundController._instanceRef.PlayBotonUIBasico();

        Pocion tomo = DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia(604);

        if (tomo._cantidad > 0)
        {
            ActualizarTomos(604);
            EjecutarPocionExperiencia(604);
        }

        else
        {
            SoundController._instanceRef.PlayBotonUICerrarPanel();
            string textoAux = CSVReader._localizacion["TEXTO_FLOATANTE_NO_TOMOS"];
            FloatingTextController.CreateFloatingTextGenerico(textoAux + " " + tomo._nombre, transform);
        }
    }

    // Logica de la ejecución de la posión.
    void EjecutarPocionExperiencia(int referenciaPocion)
    {
        SoundController._instanceRef.PlayBotonUIBasico();

        int cantidadExpe = 0;

        Item itemAux = _datosController._datosDeUsuario._inventario.GetItemConReferencia(referenciaPocion);

        if (itemAux is Pocion)
        {
            Pocion pocion = (Pocion)itemAux;

            // Cast to int. If the item is not a Pocion, the amount stays 0.
            cantidadExpe = (int)pocion.PuntosDeExperiencia;
        }

        // Conseguir vueltas y porcentaje de experiencia.
        IntAndFloat vueltasAndExpeVuelta = _datosController._datosDeUsuario.GetParVueltasExperienciaParaPanelHeroe(cantidadExpe, _heroeParam._nombre);

        // Level and bar percentage are read before the update on the next step, so the animation
        // starts from the state shown before the tome.
        int nivelHeroe = _heroeParam._nivelHeroe;

        float porcentajeExpeActual = DatosController._instanceRef.GetPorcentajeExperienciaActual(_heroeParam._nombre);

        // Actualizar logica de datos
        _datosController._datosDeUsuario.ActualizarNivelYExperienciaDeHeroe(cantidadExpe, _heroeParam._nombre);

        // The animation runs over time while the data is already final, so Refrescar shows the new
        // experience text while the bar is still filling.
        AnimacionSubirBarraNivel(vueltasAndExpeVuelta, nivelHeroe, porcentajeExpeActual);

        Refrescar();

        // Refrescar Ficha Heroe
        _fichaHeroe.RefrescarPanel();

        // Analitica
        AnaliticasConsumirLibro(referenciaPocion);
    }

    void AnaliticasConsumirLibro(int refDePocionDeExperiencia)
    {
        Item item = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(refDePocionDeExperiencia);
        // The cast assumes the reference resolves to a Pocion item.
        Pocion libroExperiencia = (Pocion)item;

        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.hero.ToString();
        AnaliticsController._analiticsPack.heroUpgradeAscensionLevel = _heroeParam._ascension;
        AnaliticsController._analiticsPack.heroUpgradeLevel = _heroeParam._nivelHeroe;
        AnaliticsController._analiticsPack.heroUpgradeName = _heroeParam._nombre;
        AnaliticsController._analiticsPack.heroUpgradeStars = _heroeParam._fusion;
        AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.LOSS.ToString();

        AnaliticsController._analiticsPack.transactionName = "potion-" + libroExperiencia._tipoPocion.ToString();

        // Reports the consumed tome as a single item in the GRIND currency type.
        DeltaDNA.Product producto = AnaliticsController.GetProduct(new List<Item>() { item }, 0, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND);

        AnaliticsController._instanceRef.HeroConsumeBook(producto);
    }

    // Animación de subir experiencia a héroe de la zona de inventario.
    public void AnimacionSubirBarraNivel(IntAndFloat vueltasYexpe, int nivelHeroe, float expeInicial)
    {
        // Kill with complete set to true jumps any running bar animation to its end before the new
        // one is built, so rapid presses never tween the fill amount twice at once.
        DOTween.Kill("secExper", true);
        var secuencia = DOTween.Sequence().SetId("secExper");
        secuencia.SetEase(Ease.Linear);

        bool primeraVuelta = true;

        // Ajustar la barra, en caso de haber vueltas completas en la barra de experiencia
        if (vueltasYexpe._int > 0)
        {
            // Example with 2 laps, start 0.6 and final 0.3: the bar fills 0.6→1 and the level goes
            // up by 1, then 0→1 and it goes up by 1 again, then 0→0.3.
            for (int i = 0; i < vueltasYexpe._int; i++)
            {
                if (primeraVuelta) // Solo se muestra al empezar la animación de vuelta.
                {
                    primeraVuelta = false;
                    secuencia.AppendInterval(0.1f);
                    secuencia.AppendCallback(() =>
                    {
                        _audioCountBarSource.Play();
                    });
                    // Join runs the fill alongside the Play callback. Only the first lap starts
                    // from expeInicial; later laps start from empty.
                    secuencia.Join(DOTween.To(x => _barraExp.fillAmount = x, expeInicial, 1, 0.4f)).SetEase(Ease.Linear);
                    secuencia.AppendCallback(() =>
                    {
                        _audioCountBarSource.Stop();
                    });
                }
                else
                {
                    secuencia.AppendInterval(0.1f);
                    secuencia.AppendCallback(() =>
                    {
                        _audioCountBarSource.Play();
                    });
                    secuencia.Join(DOTween.To(x => _barraExp.fillAmount = x, 0, 1, 0.4f)).SetEase(Ease.Linear);
                    secuencia.AppendCallback(() =>
                    {
                        _audioCountBarSource.Stop();
                    });
                }

                // Incremented as the sequence is built. The DOText string is made at once, so each
                // lap shows its own level number.
                nivelHeroe++;
                secuencia.AppendCallback(() =>
                {
                    SoundController._instanceRef.PlaySubirHabilidad();
                });

                secuencia.Join(_textoNivel.DOText(CSVReader._localizacion["POP_FICHAHEROE_NIVEL"] + " " + nivelHeroe, 0.01f));
                secuencia.Join(_textoNivel.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f, 1, 1));
            }

            // Aquí pondría la ultima vuelta hasta el porcentaje exacto.
            secuencia.AppendInterval(0.1f);

            secuencia.AppendCallback(() =>
            {
                _audioCountBarSource.Play();
            });

            // The final partial lap always starts from empty, because the bar has just completed a
            // full lap.
            secuencia.Append(DOTween.To(x => _barraExp.fillAmount = x, 0, vueltasYexpe._float, 0.4f)).SetEase(Ease.Linear);

            secuencia.AppendCallback(() =>
            {
                _audioCountBarSource.Stop();
            });

        }
        else
        {
            // No full lap, so a single tween moves the bar straight from expeInicial to the final
            // fraction.
            secuencia.AppendCallback(() =>
            {
                _audioCountBarSource.Play();
            });

            secuencia.Join(DOTween.To(x => _barraExp.fillAmount = x, expeInicial, vueltasYexpe._float, 0.4f)).SetEase(Ease.Linear);

            secuencia.AppendCallback(() =>
            {
                _audioCountBarSource.Stop();
            });
        }

        secuencia.Play();
    }

    void ActualizarTomos(int referenciaDeTomo)
    {
        Pocion pocion = DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia(referenciaDeTomo);

        // Decrements only a positive count, so stock never goes below zero. The callers have
        // already checked this.
        if (pocion._cantidad > 0)
        {
            pocion._cantidad--;
        }
        else
        {
            return;
        }
    }
    #endregion

    // Corutine for channel the upgrade sound
    System.Collections.IEnumerator SonidoRoll()
    {

        // Once per frame, restarts the source whenever it is not playing, until the coroutine is
        // stopped.
        while (true)
        {
            if (!_audioCountBarSource.isPlaying)
            {
                _audioCountBarSource.Play();
            }

            yield return null;
        }

    }
}
