using UnityEngine;

//The three defender spots that the defence rotates between, and their centre
public class mDefenderTriangle
{
    public Vector3 _Point_1;
    public Vector3 _Point_2;
    public Vector3 _Point_3;
    public Vector3 _Center;

    public void SetTriangleData(Vector3 n_1, Vector3 n_2, Vector3 n_3)
    {
        _Point_1 = n_1;
        _Point_2 = n_2;
        _Point_3 = n_3;
        _Center = (n_1 + n_2 + n_3) / 3f;
    }
}
