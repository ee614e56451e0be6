using System;

namespace CommandChat
{
    /// <summary>
    /// コマンド履歴格納クラス
    /// </summary>
    public class History : IEquatable<History>
    {
        /// <summary>
        /// Marks a command that was recorded with a trailing line break; it is one character, which
        /// Command relies on when trimming.
        /// </summary>
        private static string _enter     = "⏎";

        /// <summary>
        /// コマンド記録時の行末が改行か判定する
        /// </summary>
        public bool   isEnter  { get => Raw.EndsWith(_enter); }

        /// <summary>
        /// コマンド文字列を返す
        /// </summary>
        public string Command  { 
            get {
                // Drops only the final character, the Enter mark.
                return (isEnter) ? Raw.Substring(0, Raw.Length - 1) : Raw;
            }
            set {
                // isEnter is read from the old Raw before assignment, so setting Command keeps the
                // existing Enter state.
                Raw = value + ((isEnter) ? _enter : ""); 
            }
        }

        /// <summary>
        /// 記録したままのコマンド文字列を返す
        /// </summary>
        public string Raw  { get; private set; }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="enter">true:行末に改行を記録する</param>
        public History( string cmd , bool enter = false )
        {
            Raw = cmd;
            // Checks first so a command that already ends in the mark is not given a second one.
            if (enter && !isEnter)  Raw += _enter;
        }

        /// <summary>
        /// オーバーライド: 比較
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool Equals(object? other) => Equals(other as History);

        /// <summary>
        /// 比較するサポートをする
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        bool IEquatable<History>.Equals(History? other) => Equals(other);

        /// <summary>
        /// 比較する
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        private bool Equals( History? other )
        {
            if ( other == null ) return false;
            // Equality and hash both use Raw, so the same text with and without the Enter mark
            // counts as two different entries.
            return Raw == other.Raw;
        }

        /// <summary>
        /// ハッシュコード取得
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return Raw.GetHashCode();
        }

        /// <summary>
        /// 行末を判別して置き換える
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static string CheckEnter( string cmd )
        {
            // A single newline is turned into the Enter mark; any other text, including multi-line
            // text, is returned unchanged.
            return ("\n" == cmd) ? _enter : cmd;
        }
    }
}
