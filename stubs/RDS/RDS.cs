// Stand-in for the outside random-drop-table library (RDSScriptableTable, RDSScriptableProperty), which is
// not served here; not the real package. Only the members that src/ uses: a table of weighted entries that
// draws rdsCount of them by weight, the entries marked rdsAlways first and in their order.
using System;
using System.Collections.Generic;

[Serializable]
public class RDSScriptableProperty
{
    public float rdsProbability;
    public bool rdsAlways;
    // What the entry gives: a catalogue reference and how many.
    public int rdsValue;
    public int rdsQuantity;
}

[Serializable]
public class RDSScriptableTable
{
    public int rdsCount;
    public List<RDSScriptableProperty> rdsContents = new List<RDSScriptableProperty>();

    public List<RDSScriptableProperty> GetRdsResult()
    {
        List<RDSScriptableProperty> resultado = rdsContents.FindAll(p => p.rdsAlways);
        float total = 0;
        foreach (RDSScriptableProperty p in rdsContents) total += p.rdsProbability;
        while (resultado.Count < rdsCount && total > 0)
        {
            float tirada = UnityEngine.Random.Range(0f, total);
            foreach (RDSScriptableProperty p in rdsContents)
            {
                tirada -= p.rdsProbability;
                if (tirada < 0 || p == rdsContents[rdsContents.Count - 1]) { resultado.Add(p); break; }
            }
        }
        return resultado;
    }
}
