// Plays an engine part for a scene or prefab button: its inspector-set onClick call (target, method,
// optional argument; kept through Instantiate, run before the listeners code adds).
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.UI;

public class BotonEscena : MonoBehaviour
{
    [HideInInspector] public Component _objetivo;
    public string _metodo;
    [HideInInspector] public Object _argumento;

    void Awake()
    {
        if (_objetivo != null) GetComponent<Button>().onClick.AddListener(Llamar);
    }

    void Llamar()
    {
        MethodInfo m = _objetivo.GetType().GetMethods().First(x => x.Name == _metodo && x.GetParameters().Length == (_argumento == null ? 0 : 1));
        try { m.Invoke(_objetivo, _argumento == null ? new object[0] : new object[] { _argumento }); }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
    }
}
