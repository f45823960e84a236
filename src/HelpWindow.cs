/*
 * init turns the help panel's close button back on each time the panel is shown. A click turns the
 * button off, hides the panel and then runs the action set by setCallBack.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 操作説明ウィンドウ。閉じるとコールバックでTitleのボタンを戻す
/// </summary>
public class HelpWindow : MonoBehaviour
{
    public Button closeButton;
    private System.Action callBack;

    public void setCallBack(System.Action action)
    {
        callBack = action;
    }

    // 表示するたびにTitleから呼ばれる
    public void init()
    {
        closeButton.enabled = true;
    }

    // 閉じるボタン（二度押しを防ぐため、押したらボタンを無効にする）
    public void closeButtonClick()
    {
        closeButton.enabled = false;
        gameObject.SetActive(false);
        callBack();
    }
}
