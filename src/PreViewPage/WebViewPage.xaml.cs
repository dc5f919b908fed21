using Microsoft.Web.WebView2.Core;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace DSCreatorDuo.PreViewPage
{
    /// <summary>
    /// WebViewPage.xaml 的互動邏輯
    /// </summary>
    public partial class WebViewPage : Page
    {
        private string url;
        public WebViewPage(string url)
        {
            InitializeComponent();
            this.url = url;
        }

        private void PreViewWindow_MuteEnable_delegate()
        {
        }

        async private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            PreViewWindow.MuteEnable_delegate += PreViewWindow_MuteEnable_delegate;
            // WebView2 profile data is kept in a fixed folder under the user's temp path.
            string appPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "WhatEver");

            WebView.CreationProperties = new Microsoft.Web.WebView2.Wpf.CoreWebView2CreationProperties
            {
                UserDataFolder = appPath
            };

            // Source is only assigned after the core has initialised, so the navigation cannot
            // race the setup.
            await WebView.EnsureCoreWebView2Async(null, null);

            if (url.Contains("www") || url.Contains("http") || url.Contains("https"))
            {
                if (url.Substring(0, 3).Equals("www"))
                {
                    url = "https://" + url;
                }

            }

            try
            {
                WebView.Source = new Uri(url.Contains("://") ? url : "https://" + url);
            }
            catch
            {
                return;
            }
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            PreViewWindow.MuteEnable_delegate -= PreViewWindow_MuteEnable_delegate;
        }
    }
}
