/*
 * Holds one found device's address, id, password, display name, edit icon and tick state for a
 * bound list row. Only DeviceName, EditImageSource and IsChecked raise PropertyChanged, through
 * OnPropertyChanged; the other three are plain auto-properties.
 */
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace DSCreatorDuo.EntityItem
{
    //搜尋到的裝置, 選擇裝置清單的一列
    public class DeviceModel : INotifyPropertyChanged
    {
        private string deviceName;
        private BitmapImage editImageSource;
        private bool isChecked;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Changing these after the row is shown does not update the view, because no change event
        /// is raised for them.
        /// </summary>
        public string DeviceIpAddress { get; set; }
        public string DeviceUUID { get; set; }
        public string DevicePassword { get; set; }

        public string DeviceName
        {
            get { return deviceName; }
            // Raises the event on every set, even when the value is the same.
            set { deviceName = value; OnPropertyChanged(nameof(DeviceName)); }
        }

        public BitmapImage EditImageSource
        {
            get { return editImageSource; }
            set { editImageSource = value; OnPropertyChanged(nameof(EditImageSource)); }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; OnPropertyChanged(nameof(IsChecked)); }
        }

        /// <summary>
        /// Sets the backing fields directly, so construction raises no PropertyChanged.
        /// </summary>
        public DeviceModel(string ipAddress, string name, string uuid, string password, BitmapImage editImage)
        {
            DeviceIpAddress = ipAddress;
            deviceName = name;
            DeviceUUID = uuid;
            DevicePassword = password;
            editImageSource = editImage;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
