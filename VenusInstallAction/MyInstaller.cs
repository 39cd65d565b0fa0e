/*
 * Records the installed assembly's version in the registry at install time and removes it at
 * uninstall. Commit writes the version under HKLM\SOFTWARE\<company>\<product>, and Uninstall
 * deletes that product subtree. Both read the company and product names from the executing
 * assembly's attributes, so they build the same path. Registry errors are caught in both steps, so
 * installation and removal still finish.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;
using System.Runtime.Versioning;
using Microsoft.Win32;
using System.IO;

namespace VenusInstallAction
{
    /// <summary>
    /// RunInstaller(true) lets installer tools such as InstallUtil find and run this class as a
    /// custom action.
    /// </summary>
    [RunInstaller(true)]
    public class MyInstaller : Installer
    {
        /// <summary>
        /// Created in InitializeComponent and released in Dispose.
        /// </summary>
        private IContainer components;

        public MyInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components= new System.ComponentModel.Container();
        }

        #endregion

        #region Overrive Function

        /// <summary>
        /// インストール時にアセンブリ バージョンをレジストリに登録
        /// </summary>
        /// <param name="savedState"></param>
        public override void Commit( IDictionary savedState )
        {
            // The base commit runs first, and the caught registry errors below cannot undo it.
            base.Commit( savedState );

            try
            {
                // アセンブリバージョンの取得
                var fileVersion = Assembly.GetExecutingAssembly().GetName().Version;

                // アセンブリ情報の取得
                var companyName = (AssemblyCompanyAttribute)Attribute.GetCustomAttribute( Assembly.GetExecutingAssembly(), typeof( AssemblyCompanyAttribute ) );
                // If either attribute is missing, the cast result is null and reading its property
                // throws, which the catch absorbs.
                var productName = (AssemblyProductAttribute)Attribute.GetCustomAttribute( Assembly.GetExecutingAssembly(), typeof( AssemblyProductAttribute ) );

                // レジストリ情報の作成
                string strKey   = Path.Combine( @"SOFTWARE", companyName.Company, productName.Product );
                // CreateSubKey opens the key if it already exists, so reinstalling overwrites the
                // value. Example: company "A" and product "B" give SOFTWARE\A\B.
                var    regKey   = Registry.LocalMachine.CreateSubKey( strKey, RegistryKeyPermissionCheck.ReadWriteSubTree );
                regKey.SetValue( VenusCore.Gears.ModeManager.ModeManager.VERSION_KEY, fileVersion );
                regKey.Close();
            }
            catch( Exception )
            {
                // レジストリに書き込めなかったおが、インストールは継続させる。
            }
        }

        /// <summary>
        /// アンインストール時にレジストリ削除
        /// </summary>
        /// <param name="savedState"></param>
        public override void Uninstall( IDictionary savedState )
        {
            base.Uninstall( savedState );

            try
            {
                // アセンブリ情報の取得
                var companyName = (AssemblyCompanyAttribute)Attribute.GetCustomAttribute( Assembly.GetExecutingAssembly(), typeof( AssemblyCompanyAttribute ) );
                var productName = (AssemblyProductAttribute)Attribute.GetCustomAttribute( Assembly.GetExecutingAssembly(), typeof( AssemblyProductAttribute ) );

                // レジストリ情報の取得
                string       strKey = Path.Combine( @"SOFTWARE", companyName.Company );
                // If the company key is absent, OpenSubKey returns null and the next call throws
                // into the catch.
                RegistryKey  regKey = Registry.LocalMachine.OpenSubKey( strKey, RegistryKeyPermissionCheck.ReadWriteSubTree );
                // Passing false means an absent product subkey raises no error; the company key
                // itself is kept.
                regKey.DeleteSubKeyTree( productName.Product, false );
                regKey.Close();
            }
            catch( Exception )
            {
                // レジストリを削除できなかったが、アンインストールは継続させる。
            }
        }

        #endregion
    }
}
