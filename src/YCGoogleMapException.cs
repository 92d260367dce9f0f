using System;

namespace YGoogleMap {
    /// <summary>
    /// Google Mapコントロールの例外を表します。
    /// </summary>
    public class YCGoogleMapException : Exception {
        /// <summary>
        /// 既定のプロパティ値を使用して、GoogleMapException クラスの新しいインスタンスを初期化します。
        /// </summary>
        public YCGoogleMapException()
            : base() {
        }

        /// <summary>
        /// 指定したエラー メッセージを使用して、GoogleMapException クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="message">このインスタンスの作成に使用するエラー メッセージ。</param>
        public YCGoogleMapException(string message)
            : base(message) {
        }
    }
}
