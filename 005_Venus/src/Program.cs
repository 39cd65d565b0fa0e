using System;
using System.Windows.Forms;

namespace Venus
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイント。コマンドライン引数は VenusMain が
        /// Environment.GetCommandLineArgs() から読む。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Venus.Views.VenusMain());
        }
    }
}
