// Tipos de control del heroe, el valor que guarda DatosDeUsuario._tipoDeControl.
// 1: joystick con NavMeshAgent (JoystickController). 2: joystick de Juanma con CharacterController
// y boton de ataque (JoystickControllerTipo2, Navegacion).
public enum Tipo_De_Control
{
    Clasico = 1,
    JuanmaC = 2
}
