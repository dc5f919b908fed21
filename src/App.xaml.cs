using System;
using System.Threading;
using System.Windows;

namespace DSCreatorDuo
{
    /// <summary>
    /// App.xaml 的互動邏輯
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Field keeps the mutex alive and owned for as long as the app runs.
        /// </summary>
        private Mutex mMutex;

        public App()
            : base()
        {
            this.Startup += App_Startup;
        }
        private void App_Startup(object sender, StartupEventArgs e)
        {
            Thread.Sleep(1000);

            //******同一時間只能執行一個***************//
            bool createdNew;
            // createdNew is false when another running copy already created this named mutex, so
            // this copy exits.
            mMutex = new Mutex(true, "ElectronicNeedleTherapySystem", out createdNew);

            if (createdNew == false)
            {
                Environment.Exit(0);
            }
            //****************************************//
        }
    }
}
