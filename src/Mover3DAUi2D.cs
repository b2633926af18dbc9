/*
 * Once the player touches its trigger, the object flies for half a second on an ease-in curve to
 * the world point behind a UI element. It starts from where it stood at Start. The UI element is
 * projected through uiCamera into viewport coordinates, then back out through mainCamera at a
 * depth of 50 units. Update and the editor gizmo both use that same projection.
 */
using UnityEngine;

public class Mover3DAUi2D : ExtendedCustomMonoBehavior
{
    private bool _cogido;
    public RectTransform uiTarget;
    public Camera uiCamera;
    public Camera mainCamera;

    private Vector3 originPos;
    private float currentLerpTime;
    private Vector3 _pos1;
    private bool _pestilloPos1;
    private float lerpTime = 0.5f;


    // Use this for initialization
    void Start()
    {

        // The flight starts from this Start-time position, not from where the object is when
        // picked up.
        originPos = transform.position;
        _pos1 = transform.position;
        _pos1.y += 2.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (_cogido == true)
        {
            // lerp!
            currentLerpTime += Time.deltaTime;
            if (currentLerpTime > lerpTime)
            {
                currentLerpTime = lerpTime;
            }

            float t = currentLerpTime / lerpTime;
            // Squaring gives an ease-in: after 0.25 s, t is 0.5 and the object has covered a
            // quarter of the way; from 0.5 s on, t stays at 1.
            t = t * t;

            // The target is recomputed every frame, so the object keeps following the UI element
            // after it arrives.
            transform.position = Vector3.Lerp(originPos, GetTransformedPosition(uiTarget.transform.position), t);
        }
    }


    Vector3 GetTransformedPosition(Vector3 pos)
    {
        Vector2 posicionViewport = uiCamera.WorldToViewportPoint(pos);

        // viewport position to 3d world point:
        return mainCamera.ViewportToWorldPoint(new Vector3(posicionViewport.x, posicionViewport.y, 50.0f));

    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;

        if (uiTarget != null)
        {
            Vector3 posicionMundo = Vector3.zero;
            // ui position to viewport point:
            Vector2 posicionViewport = uiCamera.WorldToViewportPoint(uiTarget.transform.position);

            // viewport position to 3d world point:
            posicionMundo = mainCamera.ViewportToWorldPoint(new Vector3(posicionViewport.x, posicionViewport.y, 50.0f));
            Gizmos.DrawWireSphere(posicionMundo, 0.25f);
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position, posicionMundo);
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            _cogido = true;
        }
    }
}
