using UnityEngine;
//class para crear a los heroes inciales a mi manera, editable.
[System.Serializable]
public class ParseEstadisticasHeroe
{
    public string _nombre;
    public Constantes.TIPO_HEROE _tipoHeroe;
    public Constantes.TIPO_ELEMENTO _elemento;

    public float _distanciaDeAtque;
    public float _costeManaMagia0;
    public float _costeManaMagia1;


    public float _tiempoSlot0;
    public float _tiempoSlot1;

    public bool _desbloqueado;

    //los multiplicadores multiplican el valor en la tabla de estadisticas de heroe.
    public float _multVida;
    public float _multMana;
    public float _multAD;
    public float _multAP;
    public float _multDamageCritico;
    public float _multProbabilidadCritico;
    public float _multRoboVida;
    public float _multVelocidad;
    public float _multDefensaFisica;
    public float _multDefensaMagica;
    public float _multBloqueo;
    public float _multSkill0;
    public float _multSkill1;


    //los maxvida y maxmana son los valores maximos que puede alcanzar el heroe jugando o no jugando, estos valores estan limitados tambien por la exp del jugador. 
    public float _maxVida;
    public float _maxMana;
    public float _damageBasicoAD;
    public float _damageBasicoAP;
    public float _damageCritico;
    public float _probabiCritico;
    public float _roboDeVidaPorcentaje;
    public float _esquivoPorcentaje;
    public float _velocidadCorrer;
    public float _defensaFisica;
    public float _defensaMagica;
    public float _damageSlot0;
    public float _damageSlot1;

    public SlotRanuraRunaInventario[] _slotsRunas = new SlotRanuraRunaInventario[5];

}
