using UnityEngine;

//Inspector holder for the colour sets that GameController points at
public class mColorSetManager : MonoBehaviour
{
}
