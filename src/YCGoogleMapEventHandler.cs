namespace YGoogleMap {
    /// <summary>
    /// ・YCGoogleMapControl.cs にてインスタンス化
    /// ・ここにてデリゲート(メソッドを関数化するもの)を作成します
    /// </summary>
    /// <param name="eventName">イベント名</param>
    /// <param name="args">引数</param>
    public delegate void YCGoogleMapEventHandler(string eventName, string[] args);
}
