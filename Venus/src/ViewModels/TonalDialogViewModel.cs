/*
 * Drives a tonal-analysis dialog that pairs a TeeChart graph with a data grid and a context menu.
 * Bind registers one handler per property, so each property setter pushes its new value into the
 * dialog's title, chart axes, series or grid. Setting Source sets every other display property
 * from the module, so Bind must run before Source is assigned or nothing reaches the dialog. Bind
 * also installs the legend drawing, the two clipboard copy actions and the Clear handler. Every
 * setter raises its notification even when the value is unchanged, so assigning the same value
 * again re-runs its handler.
 */
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Export;
using Steema.TeeChart.Styles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using VenusCore;
using VenusCore.Gears.Modules.AxisValues;
using VenusCore.Gears.Modules.EventAggregator;
using VenusCore.Gears.Modules.Tonal;
using VenusCore.Gears.Modules.Tonal.Models;
using VenusGraphController.UserControllers.CommonControls;
using VenusGraphController.UserControllers.CommonControls.ViewModel;
using Venus.Views;
namespace Venus.ViewModels
{
    /// <summary>
    /// TonalDialogViewModel.cs
    /// </summary>
    public class TonalDialogViewModel : IImpleNotifyPropertyChanged
    {
        #region INotifyPropertyChanged メンバー


        /// <summary>
        /// Backing delegate for PropertyChanged; the custom add/remove accessors route
        /// subscriptions here.
        /// </summary>
        private PropertyChangedEventHandler propertyChangedEventHandler;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { this.propertyChangedEventHandler += value; }
            remove { this.propertyChangedEventHandler -= value; }
        }

        /// <summary>
        /// Exposes the backing delegate, because outside the class the event itself only allows add
        /// and remove, not invocation.
        /// </summary>
        public PropertyChangedEventHandler PropertyChangedEventHandler { get { return this.propertyChangedEventHandler; } }
        #endregion

        #region Field
        private IAxisRange<IAxisValue> axisX;
        private IAxisRange<IAxisValue> axisY;
        private TonalModule source;
        private string title;
        private string graphTitle;
        private string axisXTitle;
        private string axisYTitle;
        private IEnumerable<IAxisValue> axisXLabels;
        private IEnumerable<IAxisValue> axisYLabels;
        private UserDataGridViewModel userDataGridViewModel;
        private UserContextMenuStripViewModel userContextMenuStripViewModel;
        private Series[] series;
        private Image legendsImage;
        private IDataList<IListItem> dataList;
        #endregion

        #region Constructor

        /// <summary>
        /// Clear is created here, before Bind, so that Bind has an EventItem to attach its reset
        /// handler to.
        /// </summary>
        public TonalDialogViewModel(UserDataGridViewModel userDataGridViewModel, UserContextMenuStripViewModel userContextMenuStripViewModel)
        {
            this.userDataGridViewModel = userDataGridViewModel;
            this.userContextMenuStripViewModel = userContextMenuStripViewModel;
            this.Clear = new EventItem();
        }
        #endregion

        /// <summary>
        /// 初期化
        /// Controller内からViewModel具象クラスにアクセスしてセットしているだけ
        /// </summary>
        /// <param name="dialog"></param>
        public void Bind(TonalDialog dialog)
        {
            // Each AddPropertyChanged pairs a property expression with an action that copies the
            // property's current value into the dialog.
            this.AddPropertyChanged(x => x.Title, x =>
                dialog.Text = x.Title);

            this.AddPropertyChanged(x => x.UserDataGridViewModel, x =>
                dialog.UserDataGrid1.Bind(x.UserDataGridViewModel));

            // Binds through the backing field rather than the property, so the menu view model is
            // attached to the dialog's own ContextMenuStrip.
            this.AddPropertyChanged(x => x.UserContextMenuStripViewModel, x =>
                x.userContextMenuStripViewModel.Bind(dialog.ContextMenuStrip));

            this.AddPropertyChanged(x => x.GraphTitle, x =>
                dialog.TChart.Text = x.GraphTitle);
            this.AddPropertyChanged(x => x.AxisXTitle, x =>
                dialog.TChart.Axes.Bottom.Title.Text = x.AxisXTitle);
            // The Y title is stored unchanged, but three line breaks are appended to it when it is
            // shown on the chart.
            this.AddPropertyChanged(x => x.AxisYTitle, x =>
                dialog.TChart.Axes.Left.Title.Text = x.AxisYTitle + "\n\n\n");

            this.AddPropertyChanged(x => x.AxisX, x =>
            {
                // Axis bounds use RealValue of the range's Min and Max, so a range from 0 to 100
                // sets the bottom axis to exactly 0 to 100.
                dialog.TChart.Axes.Bottom.SetMinMax(x.AxisX.Min.RealValue, x.AxisX.Max.RealValue);
            }
            );
            this.AddPropertyChanged(x => x.AxisY, x =>
            {
                dialog.TChart.Axes.Left.SetMinMax(x.AxisY.Min.RealValue, x.AxisY.Max.RealValue);
            }
            );

            this.AddPropertyChanged(x => x.AxisXLabels, x =>
            {
                AxisLabelsItems items = dialog.TChart.Axes.Bottom.Labels.Items;
                // Clearing first makes each assignment replace the custom labels rather than add
                // to the previous set.
                items.Clear();
                x.AxisXLabels.ForEach(a => items.Add(a.RealValue));
            });
            this.AddPropertyChanged(x => x.AxisYLabels, x =>
            {
                AxisLabelsItems items = dialog.TChart.Axes.Left.Labels.Items;
                items.Clear();
                x.AxisYLabels.ForEach(a => items.Add(a.RealValue));
            });

            this.AddPropertyChanged(x => x.Series, x =>
            {
                SeriesCollection coll = dialog.TChart.Series;
                // Series are replaced as a whole: the chart's collection is emptied and each
                // Series in the array is added in order.
                coll.Clear();
                x.Series.ForEach(a => coll.Add(a));
            });

            // ToList takes a snapshot of the data list for the grid, so later changes to the list
            // are not shown until DataList is assigned again.
            this.AddPropertyChanged(x => x.DataList, x => this.userDataGridViewModel.DataSource = x.DataList.ToList());

            this.AddPropertyChanged(x => x.Source, x =>
            {
                // These three locals are read but not used in the rest of the handler.
                var colorModel = x.Source.TonalAudibilityColorModel;
                var resultModel = x.Source.TonalAudibilityResultModel;
                var tonesModel = x.Source.TonalAudibilityTonesModel;

                // Each assignment below fires its own handler registered above, so this block
                // fills the whole dialog from the module in one pass.
                this.Title = x.Source.Language.Title;
                this.GraphTitle = x.Source.Language.GraphTitle;
                this.AxisXTitle = x.Source.Language.AxisXTitle;
                this.AxisYTitle = x.Source.Language.AxisYTitle;
                this.DataList = x.Source.DataList;
                this.UserDataGridViewModel.ColumnHeaderNames = x.Source.Language.GetDataListHeaderText();
                this.UserDataGridViewModel.IsShowValueOnToolTip = true;
                // Resetting the first displayed cell and the current cell keeps the grid from
                // pointing into the previous data set.
                this.UserDataGridViewModel.FirstDisplayedCell = null;
                this.UserDataGridViewModel.CurrentCell = null;
                this.AxisX = x.Source.AxisXRange;
                this.AxisY = x.Source.AxisYRange;
                this.Series = x.Source.Series;
                this.LegendsImage = x.Source.LegendsImage;
                this.AxisXLabels = x.Source.AxisXLabels;
                this.AxisYLabels = x.Source.AxisYLabels;
                this.UserContextMenuStripViewModel.ToolStripItems = x.Source.ContextMenuItems;
            });


            // Starting with a 1x1 bitmap means AfterDraw always has an image to paint, even before
            // a module supplies a legend.
            this.LegendsImage = new Bitmap(1, 1);
            // The legend image is painted at a fixed chart position after every redraw.
            // LegendsImage has no change handler, so a new image appears only at the next redraw.
            dialog.TChart.AfterDraw += (s, e) => e.Draw(440, 90, this.LegendsImage);

            // Assigned only here, so this action stays null until Bind has run.
            this.OnCopyGraphEvent = () =>
            {
                // The export runs on the owner form's UI thread through BeginInvoke, and EndInvoke
                // then waits until the delegate has finished.
                IAsyncResult result = dialog.Owner.BeginInvoke(new MethodInvoker(() =>
                 {
                     // The metafile takes the chart's current width and height, so the image on
                     // the clipboard matches the on-screen size.
                     dialog.TChart.Export.Image.Metafile.Width = dialog.TChart.Width;
                     dialog.TChart.Export.Image.Metafile.Height = dialog.TChart.Height;
                     dialog.TChart.Export.Image.Metafile.CopyToClipboard();
                 }));

                dialog.EndInvoke(result);
            };

            this.OnCopyListEvent = () =>
            {
                IAsyncResult result = dialog.Owner.BeginInvoke(new MethodInvoker(() =>
                {
                    // Delegates the copy to the grid view model's CopyToClipboard action, run on
                    // the UI thread like the graph copy.
                    this.userDataGridViewModel.CopyToClipboard.Invoke();
                }));

                dialog.EndInvoke(result);
            };

            // Clear resets only the dialog, the legend image and the grid source. Fields such as
            // Series, Title and Source keep their values.
            this.Clear.Event += () =>
                {
                    dialog.TChart.Text = string.Empty;
                    dialog.TChart.Axes.Left.Title.Text = string.Empty;
                    dialog.TChart.Axes.Left.Labels.Items.Clear();
                    dialog.TChart.Axes.Bottom.Title.Text = string.Empty;
                    dialog.TChart.Axes.Bottom.Labels.Items.Clear();
                    dialog.TChart.Series.Clear();
                    // Resets to a 1x1 bitmap, not null, so the AfterDraw handler still has an
                    // image to draw.
                    this.LegendsImage = new Bitmap(1, 1);
                    // An empty DataTable clears the grid without raising DataList, so dataList
                    // keeps the previous list.
                    this.UserDataGridViewModel.DataSource = new DataTable();

                    // Refresh forces a repaint, so the cleared chart and grid show immediately.
                    dialog.Refresh();
                };

        }


        #region Property

        public IAxisRange<IAxisValue> AxisX
        {
            get { return this.axisX; }
            set
            {
                this.axisX = value;
                this.OnPropertyChanged(o => o.AxisX);
            }
        }
        public IAxisRange<IAxisValue> AxisY
        {
            get { return this.axisY; }
            set
            {
                this.axisY = value;
                this.OnPropertyChanged(o => o.AxisY);
            }
        }

        /// <summary>
        /// Assigning Source runs the cascade in Bind, which sets all the display properties below
        /// from the module.
        /// </summary>
        public TonalModule Source
        {
            get { return this.source; }
            set
            {
                this.source = value;
                this.OnPropertyChanged(o => o.Source);
            }
        }
        public string Title
        {
            get { return this.title; }
            set
            {
                this.title = value;
                this.OnPropertyChanged(o => o.Title);
            }
        }
        public string GraphTitle
        {
            get { return this.graphTitle; }
            set
            {
                this.graphTitle = value;
                this.OnPropertyChanged(o => o.GraphTitle);
            }
        }
        public string AxisXTitle
        {
            get { return this.axisXTitle; }
            set
            {
                this.axisXTitle = value;
                this.OnPropertyChanged(o => o.AxisXTitle);
            }
        }
        public string AxisYTitle
        {
            get { return this.axisYTitle; }
            set
            {
                this.axisYTitle = value;
                this.OnPropertyChanged(o => o.AxisYTitle);
            }
        }
        public IEnumerable<IAxisValue> AxisXLabels
        {
            get { return this.axisXLabels; }
            set
            {
                this.axisXLabels = value;
                this.OnPropertyChanged(o => o.AxisXLabels);
            }
        }
        public IEnumerable<IAxisValue> AxisYLabels
        {
            get { return this.axisYLabels; }
            set
            {
                this.axisYLabels = value;
                this.OnPropertyChanged(o => o.AxisYLabels);
            }
        }

        /// <summary>
        /// Replacing this view model notifies the dialog grid to bind to the new instance; later
        /// DataList updates use whichever instance is current.
        /// </summary>
        public UserDataGridViewModel UserDataGridViewModel
        {
            get { return this.userDataGridViewModel; }
            set
            {
                this.userDataGridViewModel = value;
                this.OnPropertyChanged(o => o.UserDataGridViewModel);
            }
        }
        public UserContextMenuStripViewModel UserContextMenuStripViewModel
        {
            get { return this.userContextMenuStripViewModel; }
            set
            {
                this.userContextMenuStripViewModel = value;
                this.OnPropertyChanged(o => o.UserContextMenuStripViewModel);
            }
        }

        public Series[] Series
        {
            get { return this.series; }
            set
            {
                this.series = value;
                this.OnPropertyChanged(o => o.Series);
            }
        }
        /// <summary>
        /// Read by the chart's AfterDraw handler, which installs no change handler for this
        /// property.
        /// </summary>
        public Image LegendsImage
        {
            get { return this.legendsImage; }
            set
            {
                this.legendsImage = value;
                this.OnPropertyChanged(o => o.LegendsImage);
            }
        }
        public IDataList<IListItem> DataList
        {
            get { return this.dataList; }
            set
            {
                this.dataList = value;
                this.OnPropertyChanged(o => o.DataList);
            }
        }
        #endregion

        #region Event
        /// <summary>
        /// Copy actions are set by Bind and private to this class; callers invoke them to copy the
        /// graph or list to the clipboard.
        /// </summary>
        public Action OnCopyGraphEvent { get; private set; }
        public Action OnCopyListEvent { get; private set; }
        /// <summary>
        /// Created in the constructor; Bind adds the reset handler that clears the dialog's chart,
        /// legend image and grid.
        /// </summary>
        public EventItem Clear { get; private set; }

        #endregion
    }
}
