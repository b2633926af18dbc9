using UnityEngine;

// Panel emergente del menu que se apila en UIController: al abrirse se añade a la lista de paneles
// (que pone el fondo negro justo debajo) y UIController.CerrarPaneles cierra el ultimo con Cerrar().
public class PanelCustom : MonoBehaviour
{
    protected virtual void Start()
    {
        if (UIController._instanceRef != null)
        {
            UIController._instanceRef.AddpanelesALista(this);
        }
    }

    public virtual void Cerrar()
    {
        Destroy(gameObject);
    }
}
