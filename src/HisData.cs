/*
 * Binding data for the history dialog: Size is the entry limit and Command the edit text, and both
 * notify through SetProperty, which the dialog listens to.
 */
using ControlLibrary;

namespace CommandChat
{
    /// <summary>
    /// バインディング用データ
    /// </summary>
    public class HisData : ViewModelBase
    {
        private int sizeVal;
        private string comdVal;
        public int Size {
            get => sizeVal;
            set => SetProperty(ref sizeVal, value);
        }
        public string Command {
            get => comdVal;
            set => SetProperty(ref comdVal, value);
        }
    }
}
