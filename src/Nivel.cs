/*
 * Saved progress for one level: its name, whether it is unlocked, and three completion flags that
 * Estrellas turns into a star count.
 */
using UnityEngine;

[System.Serializable]
public class Nivel
{
    [SerializeField]
    string _nombre;
    [SerializeField]
    bool _desbloqueado;
    [SerializeField]
    bool _terminado;
    [SerializeField]
    bool _cofreUnicoAbierto;
    [SerializeField]
    bool _todosEnemigosEliminados;

    /// <summary>
    /// The default level is named "-" with every flag false, so it has 0 stars.
    /// </summary>
    public Nivel()
    {
        _nombre = "-";
        _desbloqueado = false;
        _cofreUnicoAbierto = false;
        _terminado = false;
        _todosEnemigosEliminados = false;
    }

    /// <summary>
    /// The parameter order differs from the fields: cofreUnicoAbierto comes before terminado.
    /// </summary>
    public Nivel(string nombre, bool desbloqueado, bool cofreUnicoAbierto, bool terminado, bool todosEnemigosEliminados)
    {
        _nombre = nombre;
        _desbloqueado = desbloqueado;
        _cofreUnicoAbierto = cofreUnicoAbierto;
        _terminado = terminado;
        _todosEnemigosEliminados = todosEnemigosEliminados;
    }

    public string Nombre
    {
        get { return _nombre; }
        set { _nombre = value; }
    }
    public bool Desbloqueado
    {
        get { return _desbloqueado; }
        set { _desbloqueado = value; }
    }
    public bool Terminado
    {
        get { return _terminado; }
        set { _terminado = value; }
    }
    public bool CofreUnicoAbierto
    {
        get { return _cofreUnicoAbierto; }
        set { _cofreUnicoAbierto = value; }
    }
    public bool TodosEnemigosEliminados
    {
        get { return _todosEnemigosEliminados; }
        set { _todosEnemigosEliminados = value; }
    }

    public int Estrellas
    {
        get
        {
            // One star per flag, 0 to 3; a finished level with its chest opened but enemies left
            // gives 2.
            int estrellas = 0;
            if (Terminado)
            {
                estrellas++;
            }
            if (TodosEnemigosEliminados)
            {
                estrellas++;
            }
            if (CofreUnicoAbierto)
            {
                estrellas++;
            }
            return estrellas;
        }
    }
}
