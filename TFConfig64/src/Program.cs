using System;
using System.Windows.Forms;

namespace TFConfig64
{
    static class Program
    {
        /// <summary>
        /// The main entry point for GarveTix Config. log4net is configured once here so that the
        /// errors BririTro.Logger records reach the console.
        /// </summary>
        [STAThread]
        static void Main()
        {
            log4net.Config.BasicConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new TFConfig_form());
        }
    }
}
