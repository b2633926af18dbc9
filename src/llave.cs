using UnityEngine;
using DG.Tweening;

//  Llave que coge el player al tocarla. Las chicas (objetos "llave_chica") suman una llave
//  plateada, las grandes dan la llave dorada, y la llave final (la que crea
//  GameController.CrearLlaveFinal, marcada con _llaveFinal) da la llave dorada y termina el nivel.
public class llave : MonoBehaviour
{
    public bool _cogida = false;
    public bool _llaveFinal = false;

    //  Segundos entre coger la llave final y completar el nivel: deja ver la salida del heroe
    public float _tiempoHastaCompletarNivel = 2.0f;

    void OnTriggerEnter(Collider other)
    {
        if (_cogida || other.gameObject.tag != "Player") return;
        _cogida = true;

        GameController gameController = GameController._instanceRef;
        if (gameObject.name.Contains("llave_chica"))
        {
            gameController.LlaveChica = gameController.LlaveChica + 1;
            gameController._numLlavesPlateadasConseguidas++;
        }
        else
        {
            gameController.LlaveGrande = true;
        }

        //  La llave desaparece encogiendose
        transform.DOScale(Vector3.zero, 0.3f);

        if (_llaveFinal)
        {
            TerminarNivel();
        }
        else
        {
            Destroy(gameObject, 1.0f);
        }
    }

    private void TerminarNivel()
    {
        GameController gameController = GameController._instanceRef;
        gameController._estadoDeJuego = GameController.ESTADO_DE_JUEGO.FINALNIVEL;
        gameController.ActivarMovimientoHeroe(false);

        ParticulaFinalNivel particulaFinal = FindObjectOfType<ParticulaFinalNivel>();
        if (particulaFinal != null)
        {
            particulaFinal.Inicio();
        }
        Invoke("CompletarNivel", _tiempoHastaCompletarNivel);
    }

    private void CompletarNivel()
    {
        GameController._instanceRef.NivelCompletado();
        Destroy(gameObject);
    }
}
