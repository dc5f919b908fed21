/*
 * Describes one selectable layout type for the UI: a checked flag, an index string, a group name,
 * a normal and a selected image, and optional content settings. Both images are loaded in the
 * constructor, so a bad path string throws while the item is being built.
 */
using System.Windows.Controls;
using System.Windows;
using System;
using System.Windows.Media.Imaging;
using Newtonsoft.Json.Linq;


namespace DSCreatorDuo.EntityItem
{
    public class ModelTypeItem
    {
        public bool ModelTypeIsChecked { get; set; }
        public string ModelTypeIndex { get; set; }
        public string ModelTypeGroupName { get; set; }
        public BitmapImage ModelTypeImageSource { get; set; }
        public BitmapImage SelectModelTypeImageSource { get; set; }
        public LayoutContentItem ConentItem { get; set; }

        public ModelTypeItem(bool isChecked,string index, string groupName, string imagePath, string selectImagePath, LayoutContentItem layoutConentItem = null)
        {
            ModelTypeIsChecked = isChecked;
            ModelTypeIndex = index;
            ModelTypeGroupName = groupName;
            ModelTypeImageSource = LoadImage(imagePath);
            SelectModelTypeImageSource = LoadImage(selectImagePath);
            ConentItem = layoutConentItem;
        }
        /// <summary>
        /// new Uri needs an absolute URI or a full file path. A relative path or an empty string
        /// throws UriFormatException, and null throws ArgumentNullException; nothing falls back to
        /// a placeholder image.
        /// </summary>
        public static BitmapImage LoadImage(string filepath)
        {
            return new BitmapImage(new Uri(filepath));
        }

    }
}
