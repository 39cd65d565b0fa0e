/*
 * Loads icons embedded as manifest resources in the owning form's assembly and converts each one
 * to a Bitmap through Infragistics DrawUtility. Each bitmap is created on first request and cached
 * in a slot chosen by the IconName value. The cached bitmaps are released only through the
 * explicit IDisposable.Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VenusDialogController
{
    public class IconManager : IDisposable
    {
        /// <summary>
        /// アイコンの画像データを格納するデータの数
        /// </summary>
        static readonly int iconCount = 11;
        /// <summary>
        /// アイコンフォルダ名
        /// </summary>
        static readonly string iconFolderName = "Icons";

        /// <summary>
        /// 使用しているフォーム
        /// </summary>
        System.Windows.Forms.Form owningForm;

        /// <summary>
        /// The slot index is the int value of IconName, so the enum values must stay below
        /// iconCount.
        /// </summary>
        Bitmap[] bitmaps = new Bitmap[iconCount];

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="form"></param>
        public IconManager(System.Windows.Forms.Form form)
        {
            owningForm = form;
        }

        /// <summary>
        /// 指定したアイコン名を取得するメソッド
        /// </summary>
        /// <param name="iconName"></param>
        /// <returns></returns>
        Icon GetIcon(IconName iconName)
        {
            // For example, IconName.Desktop gives "Icons.Desktop.ICO". The Type overload looks the
            // name up inside the namespace of the form's type.
            string iconPath = String.Format("{0}.{1}.ICO", iconFolderName, iconName.ToString());
            Type type = owningForm.GetType();
            System.IO.Stream stream = type.Module.Assembly.GetManifestResourceStream(type, iconPath);
            Icon icon = null;
            // A missing resource returns null instead of throwing.
            if (stream != null)
            {
                icon = new Icon(stream);
                stream.Close();
            }

            return icon;
        }

        /// <summary>
        /// 指定したアイコン名を画像に変換して取得するメソッド
        /// </summary>
        /// <param name="iconName"></param>
        /// <returns></returns>
        public Bitmap GetBitmap(IconName iconName)
        {
            int index = (int)iconName;

            // A failed load leaves the slot null, so a later call tries the load again.
            if (bitmaps[index] == null)
            {
                Icon icon = GetIcon(iconName);

                if (icon != null)
                {
                    bitmaps[index] = Infragistics.Win.DrawUtility.IconToBitmap(icon);
                    // Only the converted bitmap is kept; the icon is released at once.
                    icon.Dispose();
                }
            }

            return bitmaps[index];
        }

        /// <summary>
        /// アイコンのイメージデータをクリアするメソッド
        /// </summary>
        void IDisposable.Dispose()
        {
            // Each slot is reset to null, so a later GetBitmap call would load the icon again.
            for (int i = 0; i < iconCount; i++)
            {
                if (bitmaps[i] != null)
                {
                    bitmaps[i].Dispose();
                    bitmaps[i] = null;
                }
            }
        }
    }
}
