/*
 * Opens the address set in the serialized _url field whenever onClickButton is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OpenURL : MonoBehaviour
{
    [SerializeField]
    private string _url;
    public void onClickButton()
    {
        Application.OpenURL(_url);
    }
}
