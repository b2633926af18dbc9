// Proyectil del orco arquero: como el proyectil enemigo, pero con el elemento del enemigo que lo
// dispara, que GlobalBattleManager usa para aumentar el daño segun el elemento del heroe.
public class ProyectilElemental : ProyectilEnemigo
{
    public void Init(Constantes.TIPO_ELEMENTO tipo, float damage)
    {
        _elemento = tipo;
        _damage = damage;
    }
}
