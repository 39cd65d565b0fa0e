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
            // 言語・画像の設定ファイルは .\ConfigFiles\ としてカレントフォルダから読まれるので、
            // インストール先のショートカットと同じくプログラムのフォルダをカレントにする（ファイル引数はフルパスで渡す）。
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Venus.Views.VenusMain());
        }
    }
}
