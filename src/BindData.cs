/*
 * Zoom and layout values for binding; only ZoomingRate raises change notifications through
 * SetProperty, so later changes to the other properties are not announced to bound controls.
 */
using System.Windows;
using ControlLibrary;

namespace CommandChat
{
    public class BindData : ViewModelBase
    {
        private int _rate;
        public int ZoomingRate {
            get => _rate;
            set => SetProperty(ref _rate, value);
        }

        public int MinZooming   { set; get; }
        public int MaxZooming   { set; get; }
        public int ZoomStep     { set; get; }
        public int MenuWidth    { set; get; }
        public int ZoomWidth    { set; get; }
        public Thickness ZoomTitle    { set; get; }
        public Thickness ZoomSlider   { set; get; }
    }
}
