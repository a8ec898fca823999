using UnityEngine;
using UnityEngine.UI;

//Coin packs and the full game; the store's answers show in the response text
public class mUIShop : MonoBehaviour
{
    public static mUIShop instance;

    public GameObject _Shop_Obj;
    public Text _Response_Text;

    void Awake()
    {
        instance = this;
        _Shop_Obj.SetActive(false);
    }

    public void Open()
    {
        _Shop_Obj.SetActive(true);
        _Response_Text.text = string.Empty;
    }

    public void Close()
    {
        _Shop_Obj.SetActive(false);
    }

    public void SetResponseMessage(string message)
    {
        _Response_Text.text = message;
    }
}
