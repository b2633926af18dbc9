/*
 * Draws a laser beam that, while switched on, is recast every frame from _posicionInicioLaser
 * along its forward axis against _layerMask. ActivarLaser plays the sound and creates the beam's
 * start, end and line objects, and DesactivarLaser stops the sound and destroys them. When the
 * beam hits the player, the player is marked dead, the death is flagged as a trap death and the
 * laser is recorded as the analytics termination reason.
 */
using UnityEngine;

public class LanzaLaser : MonoBehaviour 
{
    public AudioSource _audio;
    public Animator _anim;
    public Transform _posicionInicioLaser;
    [Header("Prefabs")]
    public GameObject beamLineRendererPrefab;
    public GameObject beamStartPrefab;
    public GameObject beamEndPrefab;
    private GameObject beamStart;
    private GameObject beamEnd;
    private GameObject beam;
    private LineRenderer line;
    private float textureScrollSpeed = 8f;
    private float textureLengthScale = 3f;
    [Header("Adjustable Variables")]
    private float beamEndOffset;
    private bool _activado;
    [Tooltip("Marca las capas con las que se podrá colisionar el raycast.")]
    public LayerMask _layerMask;

    // Use this for initialization
    void Start()
    {
        _playerController = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // When the ray hits nothing, nothing is redrawn, so the beam keeps its positions from the
        // last frame.
        if (_activado)
        {
            Ray ray = new Ray(_posicionInicioLaser.position, _posicionInicioLaser.forward);
            RaycastHit hit;
            if (Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity,_layerMask)) //Si disparo el raycast y detecto algo...
            {				
				//Obtengo la direccion de tiro. 
				Vector3 dir = hit.point - _posicionInicioLaser.position;
				ShootBeamInDir(_posicionInicioLaser.position, dir); //Pintamos una linea en esa direccion, con origen el _posicionInicioLaser.position, y con dirección dir.
			}
        }

    }

    public void ActivarLaser() 
    {
        _audio.Play();
        _activado = true;
        // instantiate a beam, beamStart, beamEnd
        beamStart = Instantiate(beamStartPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        beamEnd = Instantiate(beamEndPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        beam = Instantiate(beamLineRendererPrefab, new Vector3(0, 0, 0), Quaternion.identity);

        // get the line renderer
        line = beam.GetComponent<LineRenderer>();

    }

    public void DesactivarLaser()
    {
        _audio.Stop();
        _activado = false;
        // get rid of the beam
        Destroy(beamStart);
        Destroy(beamEnd);
        Destroy(beam);
    }

    PlayerController _playerController;

    private void ShootBeamInDir(Vector3 start, Vector3 dir)
    {
        line.SetVertexCount(2);
        line.SetPosition(0, start);
        beamStart.transform.position = start;

        Vector3 end = Vector3.zero;
        RaycastHit hit;
		if (Physics.Raycast(start, dir, out hit, Mathf.Infinity,_layerMask))
        {
			if (hit.collider.tag == "Player") {
				_playerController._estadoActualDeBatalla = PlayerController.ESTADOS_DE_BATALLA.Muerto;
				GameController._instanceRef._muertePorTrampa = true;
                AnaliticsController._analiticsPack.terminationReason = AnaliticsPack.TERMINATION_REASON.LASER.ToString();
			}
            // The end point is pulled back along the beam by beamEndOffset from the surface that
            // was hit.
            end = hit.point - (dir.normalized * beamEndOffset);
        }
        else
            end = transform.position + (dir * 100);

        beamEnd.transform.position = end;
        line.SetPosition(1, end);

        beamStart.transform.LookAt(beamEnd.transform.position);
        beamEnd.transform.LookAt(beamStart.transform.position);

        float distance = Vector3.Distance(start, end);
        // sharedMaterial changes the material asset used by every renderer that shares it. The
        // texture repeats once per 3 units, so a 12-unit beam gets a scale of 4.
        line.sharedMaterial.mainTextureScale = new Vector2(distance / textureLengthScale, 1);
        // Shifting the offset by 8 × deltaTime each frame scrolls the texture along the beam at a
        // speed that does not depend on frame rate.
        line.sharedMaterial.mainTextureOffset -= new Vector2(Time.deltaTime * textureScrollSpeed, 0);
    }


}
