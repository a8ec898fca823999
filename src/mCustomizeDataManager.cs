using UnityEngine;
using System.Collections.Generic;

//The uniform sets that the uniform ids of a team index
public class mCustomizeDataManager : MonoBehaviour
{
    public static mCustomizeDataManager instance;

    public List<mUniformSet> _Upper_Sets = new List<mUniformSet>();
    public List<mUniformSet> _Lower_Sets = new List<mUniformSet>();
    public List<mUniformSet> _Helmet_Sets = new List<mUniformSet>();
    public List<mUniformSet> _Stick_Sets = new List<mUniformSet>();

    void Awake()
    {
        instance = this;
    }
}
