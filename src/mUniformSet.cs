using UnityEngine;

//One uniform piece that a team can wear
[System.Serializable]
public class mUniformSet
{
    public string _Name;
    public Material _Material;

    public Material GetMaterial()
    {
        return _Material;
    }
}
