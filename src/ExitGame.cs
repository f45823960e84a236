/*
 * Exposes one public method, exit, that quits the running application through Application.Quit.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{

    //ゲーム終了呼び出し
    public void exit()
    {
        Application.Quit();
    }
}
