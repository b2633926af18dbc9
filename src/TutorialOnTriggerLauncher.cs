/*
 * Starts a tutorial step when an object tagged Player enters this trigger. It calls the method
 * named in _nombreMetodoALlamar after 0.01 s on the first assigned tutorial component, checked in
 * a fixed order, then destroys itself so it fires only once.
 */
using UnityEngine;

using FyberPlugin;

public class TutorialOnTriggerLauncher : MonoBehaviour
{
    public TutorialNivel1 _tutorialNivel_1;
    public TutorialNivel2 _tutorialNivel_2;
    public TutorialNivel1TipoControl2 _tutoNivel1Control2;
    public string _nombreMetodoALlamar;
    public enum TipoDeTriguer { Nuevo, Paso };
    public TipoDeTriguer _tipoDeTriguer;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (_tutorialNivel_1 != null)
            {
                // Invoke looks the method up by name, so the string must match a method on that
                // component exactly.
                _tutorialNivel_1.Invoke(_nombreMetodoALlamar, 0.01f);
            }
            else if (_tutorialNivel_2 != null)
            {
                _tutorialNivel_2.Invoke(_nombreMetodoALlamar, 0.01f);
            }
            else if(_tutoNivel1Control2 != null)
            {
                _tutoNivel1Control2.Invoke(_nombreMetodoALlamar, 0.01f);
            }

            Destroy(gameObject);
        }
    }
}
