using UnityEngine;
using DG.Tweening;

//  Llave que coge el player al tocarla. Las chicas (objetos "llave_chica") suman una llave
//  plateada; las demas (la grande de la escena o la llave final que crea
//  GameController.CrearLlaveFinal) dan la llave dorada que abre la puerta grande.
public class llave : MonoBehaviour
{
    public bool _cogida = false;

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
        Destroy(gameObject, 1.0f);
    }
}
