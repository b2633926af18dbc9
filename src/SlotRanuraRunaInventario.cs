using UnityEngine;


//  Clase ranura de runa en el inventario. El control del enum de tipo determina que nuestro slot acepta una runa de forma exclusiva

[System.Serializable]
public class SlotRanuraRunaInventario  {

    [SerializeField]
    private Constantes.TIPO_ELEMENTO _tipoRunaAceptable;
    [SerializeField]
    private int _runaEquipadaRef;



    public SlotRanuraRunaInventario()
    {
        _tipoRunaAceptable = Constantes.TIPO_ELEMENTO.Fuego;
        _runaEquipadaRef = 0;
    }

    //  Constructor que recibe un elemento
    public SlotRanuraRunaInventario( Constantes.TIPO_ELEMENTO tipoRunaAceptable)
    {
        this._tipoRunaAceptable = tipoRunaAceptable;
    }




    public Constantes.TIPO_ELEMENTO TipoRunaAceptable
    {
        get { return _tipoRunaAceptable; }
        set {  _tipoRunaAceptable = value; }
    }

    public Runa RunaEquipada
    {
        get {

            Runa runa = null;

            if( _runaEquipadaRef != 0)
            {
                runa  = DatosGenerales.GetInstanceCustom().GetCopiaDeRunaDeDiccionario(_runaEquipadaRef);
            }

            //  Devolvemos una copia de la equipada para polimorfismo


            return runa; }
        set {

            if(value == null)
            {
                _runaEquipadaRef = 0;
            }
            else
            {
                _runaEquipadaRef = value._referencia;
            }


        }
    }

    public bool SlotVacio
    {
        get { bool vacio = false;

            if(_runaEquipadaRef == 0)
            {
                vacio = true;
            }
            return vacio; }
    }
    
}
