using UnityEngine;

// Vista de los enemigos, version 2 (la de los enemigos con navMove del overwatch): para descubrir
// al jugador necesita tenerlo en el campo de vision, pero una vez visto lo sigue viendo mientras
// este a distancia y sin obstaculos, aunque quede a su espalda. Si lo pierde, debe volver a
// descubrirlo de frente.
public class LineSightV2 : LineSight
{
    private bool _alerta;

    protected override void Update()
    {
        base.Update();
        _alerta = CanSeeTarget;
    }

    protected override bool RequiereCampoDeVision()
    {
        return !_alerta;
    }
}
