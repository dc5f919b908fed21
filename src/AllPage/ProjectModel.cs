/*
 * Holds one project's display data as plain settable properties with no logic of its own: name and
 * path, three bitmaps, a background brush, a selection flag, three Visibility values, and JSON
 * objects for single, main and sub screens.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DSCreatorDuo.AllPage
{
    public class ProjectModel
    {
        public string ProjectName { get; set; }
        public string ProjectPath { get; set; }
        public BitmapImage ImageSource { get; set; }
        public BitmapImage MainSource { get; set; }
        public BitmapImage SubSource { get; set; }
        public Brush BGColor { get; set; }
        public bool Selected { get; set; }
        public Visibility Selectimage { get; set; }
        public Visibility Single { get; set; }
        public Visibility Dual { get; set; }
        public JObject Singlescreen { get; set; }
        public JObject Mainscreen { get; set; }
        public JObject Subscreen { get; set; }
    }

}
