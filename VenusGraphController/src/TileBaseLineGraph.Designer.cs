namespace VenusGraphController.UserControllers {
    partial class TileBaseLineGraph {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid("92fdbbea-6d74-45bc-b72d-8d29f008a7b8"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("ab1ab7aa-6970-40e9-87a5-fe157f8f3e3d"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("92fdbbea-6d74-45bc-b72d-8d29f008a7b8"), -1);
            this.tabPropaty = new System.Windows.Forms.TabControl();
            this.tabPageCursor = new System.Windows.Forms.TabPage();
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.tabPageCalc = new System.Windows.Forms.TabPage();
            this.ultraGrid2 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.dtEndDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.dtStartDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.pbxRange = new System.Windows.Forms.PictureBox();
            this.lblCurrentY = new System.Windows.Forms.Label();
            this.lblCurrentX = new System.Windows.Forms.Label();
            this.pbxCurrent = new System.Windows.Forms.PictureBox();
            this.lblFrequencyW = new System.Windows.Forms.Label();
            this.lblCalcType = new System.Windows.Forms.Label();
            this.panelGraph = new System.Windows.Forms.Panel();
            this.tChart1 = new Steema.TeeChart.TChart();
            this.ultraDockManager1 = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._TileGraphBarAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this._TileGraphBarUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._TileGraphBarUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._TileGraphBarUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._TileGraphBarUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.tabPropaty.SuspendLayout();
            this.tabPageCursor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            this.tabPageCalc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid2)).BeginInit();
            this.panelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtEndDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxCurrent)).BeginInit();
            this.panelGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).BeginInit();
            this.windowDockingArea1.SuspendLayout();
            this.dockableWindow1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPropaty
            // 
            this.tabPropaty.Controls.Add(this.tabPageCursor);
            this.tabPropaty.Controls.Add(this.tabPageCalc);
            this.tabPropaty.Location = new System.Drawing.Point(0, 20);
            this.tabPropaty.Name = "tabPropaty";
            this.tabPropaty.SelectedIndex = 0;
            this.tabPropaty.Size = new System.Drawing.Size(171, 165);
            this.tabPropaty.TabIndex = 6;
            // 
            // tabPageCursor
            // 
            this.tabPageCursor.Controls.Add(this.ultraGrid1);
            this.tabPageCursor.Location = new System.Drawing.Point(4, 22);
            this.tabPageCursor.Name = "tabPageCursor";
            this.tabPageCursor.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCursor.Size = new System.Drawing.Size(163, 139);
            this.tabPageCursor.TabIndex = 0;
            this.tabPageCursor.Text = "tabPageCursor";
            this.tabPageCursor.UseVisualStyleBackColor = true;
            // 
            // ultraGrid1
            // 
            this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid1.Location = new System.Drawing.Point(3, 3);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(157, 133);
            this.ultraGrid1.TabIndex = 0;
            // 
            // tabPageCalc
            // 
            this.tabPageCalc.Controls.Add(this.ultraGrid2);
            this.tabPageCalc.Location = new System.Drawing.Point(4, 22);
            this.tabPageCalc.Name = "tabPageCalc";
            this.tabPageCalc.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCalc.Size = new System.Drawing.Size(163, 139);
            this.tabPageCalc.TabIndex = 1;
            this.tabPageCalc.Text = "tabPageCalc";
            this.tabPageCalc.UseVisualStyleBackColor = true;
            // 
            // ultraGrid2
            // 
            this.ultraGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid2.Location = new System.Drawing.Point(3, 3);
            this.ultraGrid2.Name = "ultraGrid2";
            this.ultraGrid2.Size = new System.Drawing.Size(157, 133);
            this.ultraGrid2.TabIndex = 0;
            // 
            // panelHeader
            // 
            this.panelHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelHeader.Controls.Add(this.dtEndDate);
            this.panelHeader.Controls.Add(this.dtStartDate);
            this.panelHeader.Controls.Add(this.pbxRange);
            this.panelHeader.Controls.Add(this.lblCurrentY);
            this.panelHeader.Controls.Add(this.lblCurrentX);
            this.panelHeader.Controls.Add(this.pbxCurrent);
            this.panelHeader.Controls.Add(this.lblFrequencyW);
            this.panelHeader.Controls.Add(this.lblCalcType);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(690, 25);
            this.panelHeader.TabIndex = 0;
            // 
            // dtEndDate
            // 
            this.dtEndDate.Dock = System.Windows.Forms.DockStyle.Left;
            this.dtEndDate.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
            this.dtEndDate.FormatString = "yy/MM/dd HH:mm:ss:ff";
            this.dtEndDate.InvalidTextBehavior = Infragistics.Win.UltraWinEditors.InvalidTextBehavior.RevertValue;
            this.dtEndDate.Location = new System.Drawing.Point(532, 0);
            this.dtEndDate.Name = "dtEndDate";
            this.dtEndDate.Size = new System.Drawing.Size(144, 21);
            this.dtEndDate.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.dtEndDate.TabIndex = 33;
            // 
            // dtStartDate
            // 
            this.dtStartDate.Dock = System.Windows.Forms.DockStyle.Left;
            this.dtStartDate.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
            this.dtStartDate.FormatString = "yy/MM/dd HH:mm:ss:ff";
            this.dtStartDate.InvalidTextBehavior = Infragistics.Win.UltraWinEditors.InvalidTextBehavior.RevertValue;
            this.dtStartDate.Location = new System.Drawing.Point(388, 0);
            this.dtStartDate.Name = "dtStartDate";
            this.dtStartDate.Size = new System.Drawing.Size(144, 21);
            this.dtStartDate.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.dtStartDate.TabIndex = 32;
            // 
            // pbxRange
            // 
            this.pbxRange.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxRange.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbxRange.Location = new System.Drawing.Point(356, 0);
            this.pbxRange.Name = "pbxRange";
            this.pbxRange.Size = new System.Drawing.Size(32, 16);
            this.pbxRange.TabIndex = 31;
            this.pbxRange.TabStop = false;
            // 
            // lblCurrentY
            // 
            this.lblCurrentY.BackColor = System.Drawing.SystemColors.Window;
            this.lblCurrentY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCurrentY.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCurrentY.Location = new System.Drawing.Point(274, 0);
            this.lblCurrentY.Name = "lblCurrentY";
            this.lblCurrentY.Size = new System.Drawing.Size(82, 23);
            this.lblCurrentY.TabIndex = 30;
            this.lblCurrentY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCurrentX
            // 
            this.lblCurrentX.BackColor = System.Drawing.SystemColors.Window;
            this.lblCurrentX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCurrentX.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCurrentX.Location = new System.Drawing.Point(192, 0);
            this.lblCurrentX.Name = "lblCurrentX";
            this.lblCurrentX.Size = new System.Drawing.Size(82, 23);
            this.lblCurrentX.TabIndex = 29;
            this.lblCurrentX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbxCurrent
            // 
            this.pbxCurrent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxCurrent.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbxCurrent.Location = new System.Drawing.Point(160, 0);
            this.pbxCurrent.Name = "pbxCurrent";
            this.pbxCurrent.Size = new System.Drawing.Size(32, 16);
            this.pbxCurrent.TabIndex = 28;
            this.pbxCurrent.TabStop = false;
            // 
            // lblFrequencyW
            // 
            this.lblFrequencyW.BackColor = System.Drawing.SystemColors.Window;
            this.lblFrequencyW.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblFrequencyW.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblFrequencyW.Location = new System.Drawing.Point(100, 0);
            this.lblFrequencyW.Name = "lblFrequencyW";
            this.lblFrequencyW.Size = new System.Drawing.Size(60, 23);
            this.lblFrequencyW.TabIndex = 27;
            this.lblFrequencyW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCalcType
            // 
            this.lblCalcType.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalcType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCalcType.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCalcType.Location = new System.Drawing.Point(0, 0);
            this.lblCalcType.Name = "lblCalcType";
            this.lblCalcType.Size = new System.Drawing.Size(100, 23);
            this.lblCalcType.TabIndex = 26;
            this.lblCalcType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelGraph
            // 
            this.panelGraph.Controls.Add(this.tChart1);
            this.panelGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGraph.Location = new System.Drawing.Point(0, 25);
            this.panelGraph.Name = "panelGraph";
            this.panelGraph.Size = new System.Drawing.Size(690, 160);
            this.panelGraph.TabIndex = 15;
            // 
            // tChart1
            // 
            this.tChart1.Axes.Bottom.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Axes.Bottom.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Axes.Bottom.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Axes.Bottom.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Axes.Bottom.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Axes.Bottom.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Axes.Bottom.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Axes.Bottom.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Axes.Bottom.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Axes.Bottom.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Axes.Depth.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Axes.Depth.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Axes.Depth.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Axes.Depth.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Axes.Depth.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Axes.Depth.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Axes.Depth.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Axes.Depth.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Axes.Depth.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Axes.Depth.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Axes.DepthTop.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Axes.DepthTop.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Axes.DepthTop.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Axes.DepthTop.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Axes.DepthTop.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Axes.DepthTop.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Axes.DepthTop.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Axes.DepthTop.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Axes.DepthTop.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Axes.DepthTop.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Axes.Left.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Axes.Left.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Axes.Left.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Axes.Left.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Axes.Left.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Axes.Left.Labels.Font.Size = 9;
            this.tChart1.Axes.Left.Labels.Font.SizeFloat = 9F;
            this.tChart1.Axes.Left.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Axes.Left.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Axes.Left.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Axes.Left.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Axes.Left.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Axes.Right.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Axes.Right.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Axes.Right.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Axes.Right.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Axes.Right.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Axes.Right.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Axes.Right.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Axes.Right.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Axes.Right.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Axes.Right.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Axes.Top.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Axes.Top.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Axes.Top.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Axes.Top.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Axes.Top.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Axes.Top.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Axes.Top.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Axes.Top.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Axes.Top.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Axes.Top.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tChart1.Footer.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Footer.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Footer.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Footer.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Footer.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Header.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Header.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Header.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Header.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Header.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Legend.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Legend.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Legend.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Legend.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Legend.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Legend.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Legend.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Legend.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Legend.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Legend.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.Location = new System.Drawing.Point(0, 0);
            this.tChart1.Name = "tChart1";
            this.tChart1.Panel.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Panel.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Panel.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Panel.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Size = new System.Drawing.Size(690, 160);
            this.tChart1.SubFooter.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.SubFooter.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.SubFooter.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.SubFooter.Bevel.StringColorTwo = "FF808080";
            this.tChart1.SubFooter.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.SubHeader.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.SubHeader.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.SubHeader.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.SubHeader.Bevel.StringColorTwo = "FF808080";
            this.tChart1.SubHeader.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart1.TabIndex = 0;
            this.tChart1.Walls.Back.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Walls.Back.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Walls.Back.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Walls.Back.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Walls.Bottom.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Walls.Bottom.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Walls.Bottom.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Walls.Bottom.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Walls.Left.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Walls.Left.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Walls.Left.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Walls.Left.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Walls.Right.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart1.Walls.Right.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart1.Walls.Right.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart1.Walls.Right.Bevel.StringColorTwo = "FF808080";
            this.tChart1.Zoom.Allow = false;
            this.tChart1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tChart1_MouseDoubleClick);
            this.tChart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tChart1_MouseDown);
            this.tChart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tChart1_MouseUp);
            this.tChart1.Resize += new System.EventHandler(this.tChart1_Resize);
            // 
            // ultraDockManager1
            // 
            this.ultraDockManager1.AllowDrop = false;
            this.ultraDockManager1.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Disabled;
            this.ultraDockManager1.CaptionStyle = Infragistics.Win.UltraWinDock.CaptionStyle.VisualStudio2008;
            dockableControlPane1.Control = this.tabPropaty;
            dockableControlPane1.OriginalControlBounds = new System.Drawing.Rectangle(465, 12, 200, 100);
            dockableControlPane1.Size = new System.Drawing.Size(100, 100);
            dockableControlPane1.Text = "tabPropaty";
            dockAreaPane1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane1});
            dockAreaPane1.Size = new System.Drawing.Size(171, 185);
            this.ultraDockManager1.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            dockAreaPane1});
            this.ultraDockManager1.DragIndicatorStyle = Infragistics.Win.UltraWinDock.DragIndicatorStyle.VisualStudio2008;
            this.ultraDockManager1.HideFloatingPanesWhenDeactivated = true;
            this.ultraDockManager1.HostControl = this;
            this.ultraDockManager1.LayoutStyle = Infragistics.Win.UltraWinDock.DockAreaLayoutStyle.FillContainer;
            this.ultraDockManager1.ShowCloseButton = false;
            this.ultraDockManager1.ShowDisabledButtons = false;
            this.ultraDockManager1.ShowMenuButton = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDockManager1.ShowToolTips = false;
            this.ultraDockManager1.UnpinnedTabStyle = Infragistics.Win.UltraWinTabs.TabStyle.VisualStudio2008;
            this.ultraDockManager1.UseDefaultContextMenus = false;
            this.ultraDockManager1.UseFlatMode = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDockManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.ultraDockManager1.WindowStyle = Infragistics.Win.UltraWinDock.WindowStyle.VisualStudio2008;
            // 
            // _TileGraphBarAutoHideControl
            // 
            this._TileGraphBarAutoHideControl.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this._TileGraphBarAutoHideControl.Location = new System.Drawing.Point(523, 0);
            this._TileGraphBarAutoHideControl.Name = "_TileGraphBarAutoHideControl";
            this._TileGraphBarAutoHideControl.Owner = this.ultraDockManager1;
            this._TileGraphBarAutoHideControl.Size = new System.Drawing.Size(15, 185);
            this._TileGraphBarAutoHideControl.TabIndex = 11;
            // 
            // _TileGraphBarUnpinnedTabAreaRight
            // 
            this._TileGraphBarUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._TileGraphBarUnpinnedTabAreaRight.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this._TileGraphBarUnpinnedTabAreaRight.Location = new System.Drawing.Point(866, 0);
            this._TileGraphBarUnpinnedTabAreaRight.Name = "_TileGraphBarUnpinnedTabAreaRight";
            this._TileGraphBarUnpinnedTabAreaRight.Owner = this.ultraDockManager1;
            this._TileGraphBarUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 185);
            this._TileGraphBarUnpinnedTabAreaRight.TabIndex = 8;
            // 
            // _TileGraphBarUnpinnedTabAreaBottom
            // 
            this._TileGraphBarUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._TileGraphBarUnpinnedTabAreaBottom.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this._TileGraphBarUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 185);
            this._TileGraphBarUnpinnedTabAreaBottom.Name = "_TileGraphBarUnpinnedTabAreaBottom";
            this._TileGraphBarUnpinnedTabAreaBottom.Owner = this.ultraDockManager1;
            this._TileGraphBarUnpinnedTabAreaBottom.Size = new System.Drawing.Size(866, 0);
            this._TileGraphBarUnpinnedTabAreaBottom.TabIndex = 10;
            // 
            // _TileGraphBarUnpinnedTabAreaTop
            // 
            this._TileGraphBarUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._TileGraphBarUnpinnedTabAreaTop.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this._TileGraphBarUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 0);
            this._TileGraphBarUnpinnedTabAreaTop.Name = "_TileGraphBarUnpinnedTabAreaTop";
            this._TileGraphBarUnpinnedTabAreaTop.Owner = this.ultraDockManager1;
            this._TileGraphBarUnpinnedTabAreaTop.Size = new System.Drawing.Size(866, 0);
            this._TileGraphBarUnpinnedTabAreaTop.TabIndex = 9;
            // 
            // _TileGraphBarUnpinnedTabAreaLeft
            // 
            this._TileGraphBarUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._TileGraphBarUnpinnedTabAreaLeft.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this._TileGraphBarUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 0);
            this._TileGraphBarUnpinnedTabAreaLeft.Name = "_TileGraphBarUnpinnedTabAreaLeft";
            this._TileGraphBarUnpinnedTabAreaLeft.Owner = this.ultraDockManager1;
            this._TileGraphBarUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 185);
            this._TileGraphBarUnpinnedTabAreaLeft.TabIndex = 7;
            // 
            // windowDockingArea1
            // 
            this.windowDockingArea1.Controls.Add(this.dockableWindow1);
            this.windowDockingArea1.Dock = System.Windows.Forms.DockStyle.Right;
            this.windowDockingArea1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.windowDockingArea1.Location = new System.Drawing.Point(690, 0);
            this.windowDockingArea1.Name = "windowDockingArea1";
            this.windowDockingArea1.Owner = this.ultraDockManager1;
            this.windowDockingArea1.Size = new System.Drawing.Size(176, 185);
            this.windowDockingArea1.TabIndex = 14;
            // 
            // dockableWindow1
            // 
            this.dockableWindow1.Controls.Add(this.tabPropaty);
            this.dockableWindow1.Location = new System.Drawing.Point(5, 0);
            this.dockableWindow1.Name = "dockableWindow1";
            this.dockableWindow1.Owner = this.ultraDockManager1;
            this.dockableWindow1.Size = new System.Drawing.Size(171, 185);
            this.dockableWindow1.TabIndex = 16;
            // 
            // TileBaseLineGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this._TileGraphBarAutoHideControl);
            this.Controls.Add(this.panelGraph);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.windowDockingArea1);
            this.Controls.Add(this._TileGraphBarUnpinnedTabAreaBottom);
            this.Controls.Add(this._TileGraphBarUnpinnedTabAreaTop);
            this.Controls.Add(this._TileGraphBarUnpinnedTabAreaRight);
            this.Controls.Add(this._TileGraphBarUnpinnedTabAreaLeft);
            this.Name = "TileBaseLineGraph";
            this.Size = new System.Drawing.Size(866, 185);
            this.Load += new System.EventHandler(this.TileBaseLineGraph_Load);
            this.tabPropaty.ResumeLayout(false);
            this.tabPageCursor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            this.tabPageCalc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid2)).EndInit();
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtEndDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxCurrent)).EndInit();
            this.panelGraph.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).EndInit();
            this.windowDockingArea1.ResumeLayout(false);
            this.dockableWindow1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.TabControl tabPropaty;
        private System.Windows.Forms.TabPage tabPageCursor;
        private System.Windows.Forms.TabPage tabPageCalc;
        private System.Windows.Forms.Panel panelGraph;
        private Infragistics.Win.UltraWinDock.UltraDockManager ultraDockManager1;
        private Infragistics.Win.UltraWinDock.AutoHideControl _TileGraphBarAutoHideControl;
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea1;
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _TileGraphBarUnpinnedTabAreaBottom;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _TileGraphBarUnpinnedTabAreaTop;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _TileGraphBarUnpinnedTabAreaRight;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _TileGraphBarUnpinnedTabAreaLeft;
        private Steema.TeeChart.TChart tChart1;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid2;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dtEndDate;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dtStartDate;
        private System.Windows.Forms.PictureBox pbxRange;
        private System.Windows.Forms.Label lblCurrentY;
        private System.Windows.Forms.Label lblCurrentX;
        private System.Windows.Forms.PictureBox pbxCurrent;
        private System.Windows.Forms.Label lblFrequencyW;
        private System.Windows.Forms.Label lblCalcType;
    }
}
