using UnityEngine;

public class TekoMagia1 : MonoBehaviour {



    //  particula principal
    public ParticleSystem _partPrincipal;

    //  particula secundaria
    public ParticleSystem _partSecundaria;


    void Awake () {
    }
	
	void Start () {
    }







    //  PARA ELIMINAR PARTICULAS
    //  Hay dos particulas; la principal y la secundaria. la sencundaria deja un humo negro; damos un tiempo a que se destruya para que de tiempo de llenar el humo

    public void Stop()
    {
        _partSecundaria.Stop();
        _partSecundaria.startLifetime = 0.100f;
        _partPrincipal.Stop();
    }

    public void Destruir()
    {
        Destroy(gameObject);
    }
    


}
