using UnityEngine;

public class AtaqueBasico : MonoBehaviour {

    private Heroe _heroeScrip;
    // Use this for initialization
    void Start ()
    {
        _heroeScrip = FindObjectOfType<Heroe>();

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void AtaqueBasicoDelHeroe()
    {
        _heroeScrip.AtaqueBasico(0);
    }
}
