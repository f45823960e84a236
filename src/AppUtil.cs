/*
 * Reads one pointer for the game: in the editor the left mouse button stands in for a touch, and
 * on devices the first touch is used. GetTouch gives the phase, GetTouchPosition the screen point,
 * and GetTouchWorldPosition passes that point through a camera.
 */
using UnityEngine;

/// <summary>
/// アプリケーションユーティリティクラス
/// </summary>
public static class AppUtil
{
    /// <summary>
    /// タッチ情報の取得
    /// </summary>
    public static TouchInfo GetTouch()
    {
        if (Application.isEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                return TouchInfo.Began;
            }
            else if (Input.GetMouseButton(0))
            {
                return TouchInfo.Moved;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                return TouchInfo.Ended;
            }
        }
        else
        {
            if (Input.touchCount > 0)
            {
                // The touch phase is cast by number, so TouchInfo values must line up with Unity's
                // TouchPhase.
                return (TouchInfo)Input.GetTouch(0).phase;
            }
        }

        return TouchInfo.None;
    }

    // ワーク
    private static Vector3 TouchPosition = Vector3.zero;

    /// <summary>
    /// タッチ座標の取得
    /// </summary>
    public static Vector3 GetTouchPosition()
    {
        if (Application.isEditor)
        {
            var info = GetTouch();
            if (info != TouchInfo.None)
            {
                // Returned only on the frames the button is pressed, held or released; otherwise
                // it falls through to zero.
                return Input.mousePosition;
            }
        }
        else
        {
            if (Input.touchCount > 0)
            {
                var touch = Input.GetTouch(0);
                // Only x and y are written into the shared work vector, so its z stays 0.
                TouchPosition.x = touch.position.x;
                TouchPosition.y = touch.position.y;
                return TouchPosition;
            }
        }

        return Vector3.zero;
    }
    public static Vector3 GetTouchWorldPosition(Camera camera)
    {
        return camera.ScreenToWorldPoint(AppUtil.GetTouchPosition());
    }
}
