/*
 * Provides one reusable tonal-analysis window with a chart filling the client area and a read-only
 * grid docked at the bottom. GetInstance hands out the live window and builds a new one once the
 * old one is disposed. Bind stores the view model and then lets it attach itself to these
 * controls, so what the chart and grid show is decided by the view model.
 */
using System.Drawing;
using System.Windows.Forms;
using Steema.TeeChart;
using Venus.ViewModels;
using VenusGraphController.UserControllers.CommonControls.View;
using VenusGraphController.UserControllers.CommonControls.ViewModel;

namespace Venus.Views
{
    /// <summary>
    /// 音調分析結果(グラフと一覧)を表示するダイアログ。インスタンスは一つで、閉じられた後は作り直す
    /// </summary>
    public class TonalDialog : Form
    {
        /// <summary>
        /// The shared window, replaced only when it is null or already disposed.
        /// </summary>
        private static TonalDialog instance;

        public static TonalDialog GetInstance()
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new TonalDialog();
            }
            return instance;
        }

        public TChart TChart { get; private set; }

        public UserDataGrid UserDataGrid1 { get; private set; }

        public TonalDialogViewModel ViewModel { get; private set; }

        private TonalDialog()
        {
            this.TChart = new TChart { Dock = DockStyle.Fill };
            this.UserDataGrid1 = new UserDataGrid { Dock = DockStyle.Bottom, Height = 200, ReadOnly = true, AllowUserToAddRows = false };
            this.ContextMenuStrip = new ContextMenuStrip();
            // The Fill chart is added before the Bottom grid, so it sits first in the collection
            // and is docked last, taking only the space the grid leaves.
            this.Controls.Add(this.TChart);
            this.Controls.Add(this.UserDataGrid1);
            this.ClientSize = new Size(800, 600);
        }

        public void Bind(TonalDialogViewModel viewModel)
        {
            // The property is set before viewModel.Bind runs, so it is already available while the
            // view model binds itself.
            this.ViewModel = viewModel;
            viewModel.Bind(this);
        }
    }

    /// <summary>
    /// ビューモデルに結び付ける一覧表
    /// </summary>
    public class UserDataGrid : CustomDataGridView
    {
        /// <summary>
        /// Binding is left entirely to the view model.
        /// </summary>
        public void Bind(UserDataGridViewModel viewModel)
        {
            viewModel.Bind(this);
        }
    }
}
