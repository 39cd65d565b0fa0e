/*
 * A tile control that shows a TeeChart line graph, with a header strip of labels and icons and a
 * docked side panel holding two grids. The constructor prepares the chart through graphBase and
 * builds both grid tables with all rows hidden; Load then applies language-specific tab captions
 * and header icons. A left-button press records the pixel point and the matching X data value, and
 * the release either stretches the current color band or redraws it between the two positions.
 * IsModeRange decides which of the two bands those mouse edits change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Steema.TeeChart.Tools;
using System.Data;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;

namespace VenusGraphController.UserControllers {
    public partial class TileBaseLineGraph : UserControl {
 
        // TeeChart
        private ColorBand CaribrationColorBand;
        /// <summary>
        /// The band that is active while IsModeRange is false.
        /// </summary>
        private ColorBand NormalRangeColorBand;
        /// <summary>
        /// Whichever band the mouse handlers edit; only the IsModeRange setter assigns it.
        /// </summary>
        private ColorBand ControlColorBand;
        /// <summary>
        /// Set when a press starts with the VSplit cursor or a drag-line event fires; mouse-up then
        /// stretches the band instead of replacing it.
        /// </summary>
        private bool m_isClorBandDrag;
        private bool m_isModeRange;

        /// <summary>
        /// True activates CaribrationColorBand and deactivates NormalRangeColorBand; false does the
        /// reverse. The toggling runs only when CaribrationColorBand exists, and it then also
        /// touches NormalRangeColorBand, so the two bands must be created together.
        /// </summary>
        public bool IsModeRange {
            get { return m_isModeRange; }
            set {
                m_isModeRange= value;
                if ( value == true ){
                    if ( CaribrationColorBand != null ){
                        CaribrationColorBand.Active = true;
                        NormalRangeColorBand.Active = false;
                    }
                    // ControlColorBand follows the mode even when the bands are still null.
                    ControlColorBand = CaribrationColorBand;
                }else {
                    if ( CaribrationColorBand != null ){
                        CaribrationColorBand.Active = false;
                        NormalRangeColorBand.Active = true;
                    }
                    ControlColorBand = NormalRangeColorBand;
                }
            }
        }

        /// <summary>
        /// Pixel positions of the press and release; mouse-up compares them so a click without
        /// movement leaves the band alone.
        /// </summary>
        private System.Drawing.Point PointStart;
        private System.Drawing.Point PointEnd;
        /// <summary>
        /// X-axis data value under the press, used as the anchor when a new band range is drawn.
        /// </summary>
        private double IndexStart;

        /// <summary>
        /// Supplies localized strings and icon images by key.
        /// </summary>
        private VenusCore.FileReader.XMLFileRead m_xml= new VenusCore.FileReader.XMLFileRead();

        // Grid

        private DataTable dt1 = new DataTable();
        private DataTable dt2 = new DataTable();
        /// <summary>
        /// One Appearance object is shared as the active-row style of both grids.
        /// </summary>
        Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();

        // Obj
        private VenusGraphController.Controllers.graphBase graphBase= new VenusGraphController.Controllers.graphBase();

        /// <summary>
        /// InitializeComponent must run first, because tChart1, ultraGrid1 and ultraGrid2 are
        /// created there.
        /// </summary>
        public TileBaseLineGraph() {
            InitializeComponent();

            graphBase.InitLineGraph( tChart1, false );
            CreateGrid1();
            CreateGrid2();

        }

        /// <summary>
        /// The icons are set here rather than in the constructor; tab captions come from
        /// displayLangageSetting.
        /// </summary>
        private void TileBaseLineGraph_Load(object sender, EventArgs e) {
            displayLangageSetting();

            // イメージ
            pbxCurrent.Image = m_xml.GetIconImage( "current" );
            pbxRange.Image   = m_xml.GetIconImage( "range" );

        }


        private void tChart1_Resize(object sender, EventArgs e) {
        }

        /// <summary>
        /// Sets the chart's X axis up as a time axis through graphBase, passing long.MinValue for
        /// both numeric arguments and an empty label.
        /// </summary>
        public void SettingData() {
            bool isJapanease= VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;

            graphBase.GraphAxesXForTime( tChart1, long.MinValue, long.MinValue, "" );

        }

        public void MakeLine( bool IsMinMax ){
            bool isJapanease= VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;

        }

        /// <summary>
        /// A drag-line event marks the gesture as a band drag, so the next mouse-up extends the
        /// existing band.
        /// </summary>
        private void EndLine_DragLine(object sender, EventArgs e){
            m_isClorBandDrag= true;

        }

        private void StartLine_DragLine(object sender, EventArgs e) {
            m_isClorBandDrag= true;

        }

        /// <summary>
        /// Both end-drag handlers share ColorBandDragEnd, so finishing either edge runs the same
        /// code.
        /// </summary>
        private void StartLine_EndDragLine(object sender) {
            ColorBandDragEnd();
        }

        private void EndLine_EndDragLine(object sender) {
            ColorBandDragEnd();
        }



        /// <summary>
        /// Builds the cursor grid: two text columns with four rows (rms, average, max, min) that
        /// hold the literal "xxx.x V", bound to ultraGrid1 and then hidden.
        /// </summary>
        private void CreateGrid1(){
            bool isJapanease= VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;

            // Replaces the table from the field initializer, so each call binds a fresh table.
            dt1= new DataTable();

            dt1.Columns.Add( "calc",     typeof( String ));
            dt1.Columns.Add( "value",    typeof( String ));

            dt1.Rows.Add( new object[] { "rms",     "xxx.x V" } );
            dt1.Rows.Add( new object[] { "average", "xxx.x V" } );
            dt1.Rows.Add( new object[] { "max",     "xxx.x V" } );
            dt1.Rows.Add( new object[] { "min",     "xxx.x V" } );

            // 表示名
            dt1.Columns["calc"].Caption       = m_xml.GetXMLString( "gridcalc" , isJapanease );
            // Both captions are looked up by key in the language chosen by IsJapanease.
            dt1.Columns["value"].Caption      = m_xml.GetXMLString( "gridvalue" , isJapanease );

            // ActiveRow 色設定
            appearance1.BackColor  = SystemColors.Highlight;
            appearance1.ForeColor  = SystemColors.HighlightText;

            // Binding must come before the layout code below, because Bands[0].Columns exists only
            // once a DataSource is set.
            ultraGrid1.DataSource= dt1;

            // 自動整列
            ultraGrid1.DisplayLayout.AutoFitStyle= AutoFitStyle.ResizeAllColumns;

            //色の変動をしない
            ultraGrid1.DisplayLayout.Bands[0].Columns["calc"].CellActivation= Activation.NoEdit;
            // With NoEdit, clicking a cell activates its row without opening an editor.
            ultraGrid1.DisplayLayout.Bands[0].Columns["value"].CellActivation= Activation.NoEdit;

            // 行番号をなくす
            ultraGrid1.DisplayLayout.Override.RowSelectors= Infragistics.Win.DefaultableBoolean.False;

            // ActiveRow 色設定
            ultraGrid1.DisplayLayout.Override.ActiveRowAppearance = appearance1;

            // Rows exist only after binding, so hiding happens last; the grid shows headers with
            // no visible rows until code elsewhere unhides them.
            for ( Int32 idx= 0; idx < ultraGrid1.Rows.Count; ++idx ) {
                    ultraGrid1.Rows[idx].Hidden= true;
            }

        }

        /// <summary>
        /// Builds the calculation grid: a Boolean Check column, frequency text, a color-bar icon
        /// and a Leq text column, with four rows that start unchecked.
        /// </summary>
        private void CreateGrid2(){
            bool isJapanease= VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;

            dt2= new DataTable();

            dt2.Columns.Add( "Check",     typeof( Boolean ));
            dt2.Columns.Add( "Frequency", typeof( String ));
            dt2.Columns.Add( "Image",     typeof( Image ));
            dt2.Columns.Add( "Leq",       typeof( String ));

            // Each row's icon is fetched by key from m_xml; a key with no image gives whatever
            // GetIconImage returns for it.
            dt2.Rows.Add( new object[] { false, "AP", m_xml.GetIconImage("ledbar"), "xxx.db" } );
            dt2.Rows.Add( new object[] { false, "POA", m_xml.GetIconImage("bluebar"), "xxx.db" } );
            dt2.Rows.Add( new object[] { false, "0.5Hz", m_xml.GetIconImage("pinkbar"), "xxx.db" } );
            dt2.Rows.Add( new object[] { false, "1Hz", m_xml.GetIconImage("yellowbar"), "xxx.db" } );

            ultraGrid2.DataSource= dt2;

            // 自動整列
            ultraGrid2.DisplayLayout.AutoFitStyle= AutoFitStyle.ResizeAllColumns;

            // Leq gets no white border, which sets it apart from the three columns in group G1.
            ultraGrid2.DisplayLayout.Bands[0].Columns["Check"].CellAppearance.BorderColor= Color.White;
            ultraGrid2.DisplayLayout.Bands[0].Columns["Frequency"].CellAppearance.BorderColor= Color.White;
            ultraGrid2.DisplayLayout.Bands[0].Columns["Image"].CellAppearance.BorderColor= Color.White;

            //色の変動をしない
            ultraGrid2.DisplayLayout.Bands[0].Columns["Frequency"].CellActivation= Activation.NoEdit;
            ultraGrid2.DisplayLayout.Bands[0].Columns["Image"].CellActivation= Activation.NoEdit;
            // Check is left out of NoEdit, so it is the only column the user can edit.
            ultraGrid2.DisplayLayout.Bands[0].Columns["Leq"].CellActivation= Activation.NoEdit;

            // G1 spans Check, Frequency and Image, and G2 spans Leq; they reuse grid1's caption
            // keys, and hiding the column headers leaves only these group captions visible.
            ultraGrid2.DisplayLayout.Bands[0].Groups.Add( "G1", m_xml.GetXMLString( "gridcalc" , isJapanease ) );
            ultraGrid2.DisplayLayout.Bands[0].Groups[ "G1" ].Columns.Add( ultraGrid2.DisplayLayout.Bands[0].Columns[ "Check" ], 0 );
            ultraGrid2.DisplayLayout.Bands[0].Groups[ "G1" ].Columns.Add( ultraGrid2.DisplayLayout.Bands[0].Columns[ "Frequency" ], 1 );
            ultraGrid2.DisplayLayout.Bands[0].Groups[ "G1" ].Columns.Add( ultraGrid2.DisplayLayout.Bands[0].Columns[ "Image" ], 2 );

            ultraGrid2.DisplayLayout.Bands[0].Groups.Add( "G2", m_xml.GetXMLString( "gridvalue" , isJapanease ) );
            ultraGrid2.DisplayLayout.Bands[0].Groups[ "G2" ].Columns.Add( ultraGrid2.DisplayLayout.Bands[0].Columns[ "Leq" ], 0 );

            ultraGrid2.DisplayLayout.Bands[0].ColHeadersVisible= false;

            // ActiveRow 色設定
            appearance1.BackColor  = SystemColors.Highlight;
            appearance1.ForeColor  = SystemColors.HighlightText;

            // 行番号をなくす
            ultraGrid2.DisplayLayout.Override.RowSelectors= Infragistics.Win.DefaultableBoolean.False;

            // ActiveRow 色設定
            ultraGrid2.DisplayLayout.Override.ActiveRowAppearance = appearance1;

            // As in CreateGrid1, rows are hidden only after binding has created them.
            for ( Int32 idx= 0; idx < ultraGrid2.Rows.Count; ++idx ) {
                ultraGrid2.Rows[idx].Hidden= true;
            }

        }

        /// <summary>
        /// Each tab page's Name is the lookup key, so renaming a page changes which string its
        /// caption loads.
        /// </summary>
        public void displayLangageSetting(){
            bool isJapanease= VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;

            tabPageCursor.Text = m_xml.GetXMLString( tabPageCursor.Name , isJapanease );
            tabPageCalc.Text   = m_xml.GetXMLString( tabPageCalc.Name , isJapanease );

        }



        /// <summary>
        /// Divides the current Y-axis max and min by val; for example, max 10 and min -4 with val 2
        /// give 5 and -2. A val of 0 yields infinities in double arithmetic rather than an
        /// exception.
        /// </summary>
        public void SetCalibrationYaxis( double val, string lable ){

            double max= graphBase.GetYAxes( tChart1, true );
            double min= graphBase.GetYAxes( tChart1, false );

            max *= (1.0 / val);
            min *= (1.0 / val);

        }

        /// <summary>
        /// Only a left-button release is handled, matching tChart1_MouseDown.
        /// </summary>
        private void tChart1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e){
            double mdist= 0d;
            if ( e.Button != MouseButtons.Left ) {
                return;
            }

            PointEnd= e.Location;

            // 移動位置が変化があるかどうか
            if ( PointStart != PointEnd ){
                // データ座標値に変換
                mdist = tChart1.Axes.Bottom.CalcPosPoint(e.X);

                // Stretch case: with a band of 2..5, a release at 7 sets End to 7, a release at 1
                // sets Start to 1, and a release at 3 changes nothing.
                if ( m_isClorBandDrag == true ){
                    double start= ControlColorBand.Start;
                    double end =  ControlColorBand.End;

                    if ( start >  mdist ){
                        ControlColorBand.Start= mdist;
                    }else if ( end < mdist ){
                        ControlColorBand.End= mdist;
                    }
                }else{
                    // New-range case: the smaller of the press and release values becomes Start,
                    // so a press at 6 and a release at 4 give 4..6 and Start never exceeds End.
                    if ( IndexStart < mdist ){
                        ControlColorBand.Start= IndexStart;
                        ControlColorBand.End= mdist;
                    }else{
                        ControlColorBand.Start= mdist;
                        ControlColorBand.End= IndexStart;
                    }
                    
                }

            }

 
 
        }

        /// <summary>
        /// Records the gesture's starting pixel, its X data value and its mode, all of which
        /// tChart1_MouseUp relies on.
        /// </summary>
        private void tChart1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            if ( e.Button != MouseButtons.Left ) {
                return;
            }

            PointStart= e.Location;

            // データ座標値に変換
            IndexStart = tChart1.Axes.Bottom.CalcPosPoint( e.X );

            // カーソルの形
            if ( tChart1.Cursor == System.Windows.Forms.Cursors.VSplit ) {
                // A VSplit cursor at press time is taken to mean the user is grabbing a band edge.
                m_isClorBandDrag= true;
            }else {
                m_isClorBandDrag= false;
            }
        }

        private void ColorBandDragEnd() {

        }

        private void tChart1_MouseDoubleClick(object sender, MouseEventArgs e){
        }

        #region ContextMenu
        // -------------------------------------------------------------------
        // TChart内 ContextMenu　
        // -------------------------------------------------------------------
        private void ContextMenuMake(){
            // Each call builds a new ContextMenuStrip and replaces the one on tChart1.
            ContextMenuStrip contextMenu= new ContextMenuStrip();
            ToolStripMenuItem menuItem;

            menuItem= MakeContextMenuAnalysis();
            contextMenu.Items.Add( menuItem );

            // The five temp items differ only by the key passed in; they all get the same text and
            // no Click handler.
            menuItem= MakeContextMenuTemp("temp1");
            contextMenu.Items.Add( menuItem );

            menuItem= MakeContextMenuTemp("temp2");
            contextMenu.Items.Add( menuItem );

            menuItem= MakeContextMenuTemp("temp3");
            contextMenu.Items.Add( menuItem );

            menuItem= MakeContextMenuTemp("temp4");
            contextMenu.Items.Add( menuItem );

            menuItem= MakeContextMenuTemp("temp5");
            contextMenu.Items.Add( menuItem );


            tChart1.ContextMenuStrip= contextMenu;
        }

        // Analysis
        private void ContextMenuAnalysis_Click(object sender, EventArgs e){

        }

        /// <summary>
        /// The only item with a Click handler; its text is set to a fixed Japanese caption.
        /// </summary>
        private ToolStripMenuItem MakeContextMenuAnalysis(){
            ToolStripMenuItem item= new ToolStripMenuItem( "ContextMenuAnalysis" );
            item.Text = "分析";
            item.Click += new EventHandler(this.ContextMenuAnalysis_Click);

            return item;
        }


        // Temp
        private ToolStripMenuItem MakeContextMenuTemp( string tempKey ){
            ToolStripMenuItem item= new ToolStripMenuItem( tempKey );
            item.Text = "XXXXXXXXXX";

            return item;
        }

        #endregion



    }
}
