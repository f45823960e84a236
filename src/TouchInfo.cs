/// <summary>
/// タッチ情報（Began、Moved、EndedはTouchPhaseと同じ値）
/// </summary>
public enum TouchInfo
{
    None = -1,      //タッチなし
    Began = 0,      //タッチ開始
    Moved = 1,      //移動中
    /// <summary>
    /// There is no entry for TouchPhase.Stationary (2), so the values skip from 1 to 3.
    /// </summary>
    Ended = 3,      //タッチ終了
}
