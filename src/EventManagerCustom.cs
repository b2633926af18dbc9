/*
 * Central hub of static, parameterless events that scene objects subscribe to and that any code
 * can raise through the matching ...Method wrapper. Each wrapper checks for subscribers and then
 * calls the event, so raising an event nobody listens to does nothing. Because the events are
 * static, subscriptions outlive any one instance and stay until the subscriber removes itself. The
 * singleton reference instancia is kept only for the first instance that wakes, and the events
 * themselves need no instance at all.
 */
using UnityEngine;

public class EventManagerCustom : MonoBehaviour
{
    #region Publisher stuffs
    /// <summary>
    /// Set by the first instance to run Awake and never reassigned by later ones; nothing in this
    /// class reads it.
    /// </summary>
    public static EventManagerCustom instancia;

    void Awake()
    {
        // A later instance leaves instancia pointing at the first one; that later instance is not
        // removed or disabled here, so its GameObject stays in the scene.
        if (instancia != null) // PATTERN SINGLETON, SOLO PUEDE HABER UNA INSTANCIA.
        {
            return;
        }
        instancia = this;
    }
    #endregion Publisher stuffs

    // =====================================
    // Use anywhere inside the active scene.
    // =====================================

    public delegate void ActualizarMundosAction();
    /// <summary>
    /// Static event: a handler stays in its invocation list across scene loads until it
    /// unsubscribes, even if the object that added it has been destroyed.
    /// </summary>
    public static event ActualizarMundosAction ActualizarMundos;

    public delegate void ActualizarPremiosBotonesLaberintoAction();
    public static event ActualizarPremiosBotonesLaberintoAction ActPremiosBotLaber;

    public delegate void IAReanudar();
    public static event IAReanudar ActIAReanudar;

    public delegate void IAGameOver();
    public static event IAGameOver ActIAGameOver;

    public delegate void DeslizanteReanudar();
    public static event DeslizanteReanudar ActDeslizanteReanudar;

    public delegate void UIActualizarPanelTiendaManager();
    public static event UIActualizarPanelTiendaManager ActUIActualizarPanelTiendaManager;

    public delegate void UIActualizarHUDPociones();
    public static event UIActualizarHUDPociones ActUIActualizarHUDPociones;


    /// <summary>
    /// Wrappers like this one are the way to raise an event from outside the class, since C# only
    /// lets the declaring class invoke an event; the null check skips the call when no handler is
    /// attached.
    /// </summary>
    public static void UIActualizarElementoConDatosDeUsuarioMethod()
    {
        if (AcUIActualizarElementoConDatosDeUsuario != null)
        {
            AcUIActualizarElementoConDatosDeUsuario();
        }
    }

    public delegate void UIActualizarElementoConDatosDeUsuario();
    public static event UIActualizarElementoConDatosDeUsuario AcUIActualizarElementoConDatosDeUsuario;

    public static void UIActualizarCajaItemMethod()
    {
        if (AcUIActualizarCajaItem != null) 
        {
            AcUIActualizarCajaItem();
        }
    }

    public delegate void UIActualizarCajaItem();
    public static event UIActualizarCajaItem AcUIActualizarCajaItem;

    public static void UIActualizarLlaveGrandeMethod()
    {
        if (AcUIActualizaLlaveGrande != null)
        {
            AcUIActualizaLlaveGrande();
        }
    }

    public delegate void UIActualizarLlaveGrande();
    /// <summary>
    /// The event name AcUIActualizaLlaveGrande differs from its delegate type
    /// UIActualizarLlaveGrande; subscribers attach to this event name.
    /// </summary>
    public static event UIActualizarLlaveGrande AcUIActualizaLlaveGrande;

    public static void UIActualizarLlaveChicaMethod()
    {
        if (AcUIActualizaLlaveChica != null)
        {
            AcUIActualizaLlaveChica();
        }
    }

    public delegate void UIActualizarLlaveChica();
    public static event UIActualizarLlaveChica AcUIActualizaLlaveChica;

    public static void UIActualizarCoinNivelMethod()
    {
        if (AcUIActualizarCoinNivel != null)
        {
            AcUIActualizarCoinNivel();
        }
    }

    public delegate void UIActualizarCoinNivel();
    public static event UIActualizarCoinNivel AcUIActualizarCoinNivel;

    public static void UIActualizarCoinsInventarioMethod()
    {
        if (AcUIActualizarCoinsInventario != null)
        {
            AcUIActualizarCoinsInventario();
        }
    }

    public delegate void UIActualizarCoinsInventario();
    public static event UIActualizarCoinsInventario AcUIActualizarCoinsInventario;

    public static void UIActualizarGemasInventarioMethod()
    {
        if (AcUIActualizarGemasInventario != null)
        {
            AcUIActualizarGemasInventario();
        }
    }

    public delegate void UIActualizarGemasInventario();
    public static event UIActualizarGemasInventario AcUIActualizarGemasInventario;

    public static void UIActualizarBarraVidaMethod()
    {
        if (AcUIActualizarBarraVida != null)
        {
            AcUIActualizarBarraVida();
        }
    }
    public delegate void UIActualizarBarraVida();
    public static event UIActualizarBarraVida AcUIActualizarBarraVida;

    public static void UIActualizarBarraManaMethod()
    {
        if (AcUIActualizarBarraMana != null)
        {
            AcUIActualizarBarraMana();
        }
    }
    public delegate void UIActualizarBarraMana();
    public static event UIActualizarBarraMana AcUIActualizarBarraMana;

    /// <summary>
    /// Handlers run synchronously in the order they subscribed, and an exception thrown by one
    /// stops the remaining handlers from running.
    /// </summary>
    public static void ActualizarMundosMethod()
    {
        if (ActualizarMundos != null)
        {
            ActualizarMundos();
        }
    }

    public static void ActualizarPremiosBotonesLaberintoMethod()
    {
        if (ActPremiosBotLaber != null)
        {
            ActPremiosBotLaber();
        }
    }

    public static void IAReanudarMethod()
    {
        if (ActIAReanudar != null)
        {
            ActIAReanudar();
        }
    }

    public static void IAGameOverMethod()
    {
        if (ActIAGameOver != null)
        {
            ActIAGameOver();
        }
    }

    public static void DeslizanteReanudarMethod()
    {
        if (ActDeslizanteReanudar != null)
        {
            ActDeslizanteReanudar();
        }
    }

    public static void UIActualizarPanelTiendaManagerMethod()
    {
        if (ActUIActualizarPanelTiendaManager != null)
        {
            ActUIActualizarPanelTiendaManager();
        }
    }

    public static void UIActualizarHUDPocionesMethod()
    {
        if (ActUIActualizarHUDPociones != null)
        {
            ActUIActualizarHUDPociones();
        }

    }

    // ------------------
    // TUTORIAL
    // ------------------
    public delegate void TutorialNextStep();
    /// <summary>
    /// The tutorial events follow the same pattern as the ones above: subscribe to
    /// AcTutorialNextStep or AcTutorialNew, and raise them through their Method wrappers.
    /// </summary>
    public static event TutorialNextStep AcTutorialNextStep;

    public static void TutorialNextStepMethod()
    {
        if (AcTutorialNextStep != null)
        {
            AcTutorialNextStep();
        }
    }

    public delegate void TutorialNew();
    public static event TutorialNew AcTutorialNew;

    public static void TutorialNewMethod()
    {
        if (AcTutorialNew != null)
        {
            AcTutorialNew();
        }
    }
    // ------------------
}
