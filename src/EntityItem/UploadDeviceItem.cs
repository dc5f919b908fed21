/*
 * Holds one device row for the upload lists. One constructor fills the in-progress fields (status
 * image and colour), and the other fills the result fields (result image and success flag). The
 * three image and brush properties raise PropertyChanged on each set, so a bound row can change
 * its look after creation. DeviceName and UploadSuccess raise nothing.
 */
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DSCreatorDuo.EntityItem
{
    //上傳中清單與上傳結果清單的一列
    public class UploadDeviceItem : INotifyPropertyChanged
    {
        private BitmapImage uploadStatusImageSource;
        private SolidColorBrush uploadStatusColor;
        private BitmapImage uploadResultImageSource;

        public event PropertyChangedEventHandler PropertyChanged;

        public string DeviceName { get; set; }
        public bool UploadSuccess { get; set; }

        public BitmapImage UploadStatusImageSource
        {
            get { return uploadStatusImageSource; }
            set { uploadStatusImageSource = value; OnPropertyChanged(nameof(UploadStatusImageSource)); }
        }

        public SolidColorBrush UploadStatusColor
        {
            get { return uploadStatusColor; }
            set { uploadStatusColor = value; OnPropertyChanged(nameof(UploadStatusColor)); }
        }

        public BitmapImage UploadResultImageSource
        {
            get { return uploadResultImageSource; }
            set { uploadResultImageSource = value; OnPropertyChanged(nameof(UploadResultImageSource)); }
        }

        //上傳中清單
        public UploadDeviceItem(string name, BitmapImage statusImage, SolidColorBrush statusColor)
        {
            // Leaves the result image null and UploadSuccess false.
            DeviceName = name;
            uploadStatusImageSource = statusImage;
            uploadStatusColor = statusColor;
        }

        //上傳結果清單
        public UploadDeviceItem(string name, BitmapImage resultImage, bool success)
        {
            // Leaves the status image and colour null, so a result row shows neither unless they
            // are set later.
            DeviceName = name;
            uploadResultImageSource = resultImage;
            UploadSuccess = success;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
