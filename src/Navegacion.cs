/*
 * Moves the player from joystick input relative to the camera. Each active frame it reads the
 * joystick, raycasts for ground, faces the input and applies a fixed downward pull. On the ground,
 * horizontal motion comes from root motion in OnAnimatorMove. In the air, the input moves the
 * controller directly at _speed. Animator parameters are fed every frame, even when movement is
 * off.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CharacterController))]
public class Navegacion : MonoBehaviour
{
    
    public LayerMask _ground;
    public float _speed = 5;
    public float _jumpHeight = 2;
    public float _gravity = -9.81f;
    public float _groundDistance = 0.2f;
    public Vector3 _drag;
    public Vector3 _velocity;
    bool _isGrounded = true;
    public float _dashDistance = 7;

    CharacterController _characterController;
    Animator _animator;
    Transform _cam;
    Vector3 _camForward;
    Vector3 _move;
    PlayerController _playerController;
   
    float _h;
    float _v;
    RaycastHit _hitInfo;
    float _turnAmount;
    float _forwardAmount;
    Vector3 _groundNormal;
    JoystickController _joystick;
    JoystickControllerTipo2 _joystick2;
    public Vector3 Move { get {

            return _move;
        } }


    void Start()
    {
        _playerController = GetComponent<PlayerController>();
        _characterController = GetComponent<CharacterController>();
        if (Camera.main != null)
        {
            _cam = Camera.main.transform;
        }
        _animator = GetComponent<Animator>();
        _joystick2 = FindObjectOfType<JoystickControllerTipo2>();
    }

    void Update()
    {
        if (_playerController._movimientoActivo)
        {
            Vector2 destinoJoystick = _joystick2.GetDestinoPlayer();
            _h = destinoJoystick.x;
            _v = destinoJoystick.y;
            
            UpdateEstadoDePiso();
            UpdateMove();

            Vector3 move = _move;
            // A diagonal stick such as (1, 1) has length 1.41 and is scaled to 1, so Forward never
            // exceeds full speed.
            if (move.magnitude > 1f)
            {
                move.Normalize();
            }
            move = transform.InverseTransformDirection(move);
            move = Vector3.ProjectOnPlane(move, _groundNormal);
            _turnAmount = Mathf.Atan2(move.x, move.z);
            _forwardAmount = move.z;

            UpdateAnimator();
        }
        else
        {
            // Zeroed inputs still go through UpdateAnimator, so the damped Forward and Turn values
            // settle back to idle.
            _h = 0;
            _v = 0;
            _turnAmount = 0;
            _forwardAmount = 0;
            UpdateAnimator();
        }
    }

    void UpdateEstadoDePiso()
    {
        float capsuleHeight = .5f;
        //lo suficientemente alto como para que no de ningun problema.
        float height = 1.5f;
        // The cast starts 0.5 above the pivot and reaches 1.5 down, so it hits ground up to 1 unit
        // below the pivot.
        _isGrounded = Physics.Raycast(transform.position + Vector3.up * capsuleHeight, Vector3.down, out _hitInfo, height);//bajando 1.5f me aseguro que solo da true cuando el personaje esta en el suelo.
    }

    void UpdateMove()
    {
        // Vertical speed is reset every frame, so gravity never accumulates. At deltaTime 0.02 it
        // becomes -10 - 0.196 = -10.196 before drag.
        _velocity.y = -10;
        _move = ConvertirPuntoObjetivo(_h, _v);
        if (_move != Vector3.zero)
        {
            transform.forward = _move;
        }

        _velocity.y += _gravity * Time.deltaTime;
        _velocity.x /= 1 + _drag.x * Time.deltaTime;
        _velocity.y /= 1 + _drag.y * Time.deltaTime;
        _velocity.z /= 1 + _drag.z * Time.deltaTime;
        // On the ground only the vertical velocity is applied here, because horizontal movement
        // comes from OnAnimatorMove.
        if (_isGrounded)
        {
            _characterController.Move(_velocity * Time.deltaTime);
        }
        else
        {
            _velocity.y = -10;
            _characterController.Move(_move * Time.deltaTime * _speed);
            _characterController.Move(_velocity * Time.deltaTime);
        }
    }

    void UpdateAnimator()
    {
        _animator.SetFloat("Forward", _forwardAmount, 0.1f, Time.deltaTime);
        _animator.SetFloat("Turn", _turnAmount, 0.1f, Time.deltaTime);
        _animator.SetBool("OnGround", _isGrounded);
    }

    public void OnAnimatorMove()
    {
        // The deltaTime check avoids dividing by zero while the game is paused.
        if (_isGrounded && Time.deltaTime > 0)
        {
            Vector3 velocidad = (_animator.deltaPosition * 1f) / Time.deltaTime;
            _characterController.Move(velocidad * Time.deltaTime);
        }
    }

    private Vector3 ConvertirPuntoObjetivo(float h, float v)
    {
        Vector3 move = Vector3.zero;
        if (_cam != null)
        {
            // The camera forward is flattened to the horizontal plane, so a tilted camera doesn't
            // slow movement. With no main camera the result is zero, and the character neither
            // turns nor moves from input.
            _camForward = Vector3.Scale(_cam.forward, new Vector3(1, 0, 1)).normalized;
            move = v * _camForward + h * _cam.right;
        }
        return move;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(_hitInfo.point, 0.1f);
    }
}
