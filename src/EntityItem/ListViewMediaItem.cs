/*
 * Holds the thumbnail, file name, three visibility values and index of one media list row.
 * MediaIndex is the only property that raises PropertyChanged, so changing any other one after
 * binding leaves the view showing the old value.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;

namespace DSCreatorDuo.EntityItem
{
    //多媒體清單的一列: MediaIndex "0" 是新增檔案的那一格
    public class ListViewMediaItem : INotifyPropertyChanged
    {
        private string mediaIndex;

        public event PropertyChangedEventHandler PropertyChanged;

        public BitmapImage MediaImageSource { get; set; }
        public string MediaFileName { get; set; }
        public Visibility AddVisibility { get; set; }
        public Visibility MediaVisibility { get; set; }
        public Visibility ButtonVisibility { get; set; }

        public string MediaIndex
        {
            get { return mediaIndex; }
            // The event fires on every set, with no check that the index changed.
            set { mediaIndex = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MediaIndex))); }
        }

        /// <summary>
        /// Writes mediaIndex directly, so creating a row raises no change event.
        /// </summary>
        public ListViewMediaItem(string index, BitmapImage imageSource, string fileName, Visibility addVisibility, Visibility mediaVisibility, Visibility buttonVisibility)
        {
            mediaIndex = index;
            MediaImageSource = imageSource;
            MediaFileName = fileName;
            AddVisibility = addVisibility;
            MediaVisibility = mediaVisibility;
            ButtonVisibility = buttonVisibility;
        }
    }
}
