/*
 * Holds the declarations for the application's main window form. It keeps the Win32 constants and
 * the SendMessage import used to switch a window's painting off and on. It keeps the flags and
 * values that track batch work, saving, open dialogs, screen mode and sound playback. It also
 * keeps references to the menu items, toolbar buttons, panels, docking parts and custom controls
 * of the window. These fields are visible to every part of the partial class, so a flag set in one
 * handler is the value another handler later reads. Fields without an initializer start at their
 * type's default: null for references, false for bool and zero for numbers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.Misc;

using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project.CommandLine;
using VenusCommon;
using static VenusCommon.CommonConst;
using VenusCommon.Controllers;

using VenusCore.Gears.Contexts;

using System.Diagnostics;

using System.Runtime.InteropServices;

using Venus.Controllers;

namespace Venus.Views
{
    public partial class VenusMain : Form
    {
        #region 定数

        /// <summary> 再描画制御メッセージ </summary>
        public const int WM_SETREDRAW = 0x0b;
        /// <summary>
        /// Values passed as wParam with WM_SETREDRAW through SendMessage. Sending 0 tells the
        /// window to stop redrawing, so a burst of layout changes does not repaint after each step.
        /// Sending 1 turns redrawing back on, but the window still has to be invalidated or
        /// refreshed to show what changed while painting was off.
        /// </summary>
        public const int Win32False = 0;
        /// <summary>
        /// Must follow every Win32False send on the same handle, or that window stays frozen and no
        /// longer paints at all.
        /// </summary>
        public const int Win32True = 1;

        #endregion

        #region Windows API

        // sendmessage 
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        #endregion

        #region private変数

        /// <summary>
        /// バッチプロセス実行中またはバッチ設定中はtrue、それ以外はfalse<br/>
        /// (基本的にmenuGraph_Dropdowningイベントで設定)<br/>
        /// </summary>
        private bool m_IsRequest;

        /// <summary>
        /// マルチバッチプロセスの対象となる測定バージョン群(0:全部, 1:初版以降, (初回版数*10)+1:指定版数-1のみ)
        /// </summary>
        private int[] m_reqMBKStage;

        /// <summary>
        /// 波形記録（WAVレコーディング）ファイル保存パス記録
        /// </summary>
        private string m_WaveFilePath;

        /// <summary>
        /// 波形データ取り込み点数
        /// </summary>
        private int m_PlotCount = 0;

        /// <summary>
        /// チャンネル毎の波形データ取り込み点
        /// </summary>
        private List<System.Drawing.Point>[] m_PointsOfChannel;

        /// <summary>
        /// 変更前再生モード
        /// </summary>
        private int m_mbkStagePrev = 0;

        /// <summary>
        /// ファイル保存時に保存ダイアログを開いているかどうかを示すフラグ
        /// 保存ダイアログを開いている時はtrue、開いていない時はfalse
        /// </summary>
        private bool m_bIsSaveFlag;
        /// <summary>
        /// Public, unlike the neighbouring flags, so other classes can read or set it directly; as
        /// a bool field with no initializer it starts false.
        /// </summary>
        public bool DeleteGraphflg;

        /// <summary>グラフ出力チェック切り替えフラグ</summary>
        private bool m_bIsProjectExist;

        /// <summary>デフォルトパラメータテーブル格納配列</summary>
        private Parameter[] m_Parameters;

        /// <summary> 画面モード </summary>
        private SCREEN_STATUS_TYPE screenMode = SCREEN_STATUS_TYPE.IDLE;

        /// <summary> アクティブグラフ変更イベントの抑止判定 (抑止状態なら true, それ以外は false) </summary>
        private bool isActiveGraphChanged = true;

        /// <summary>
        /// 設定パネル表示状態
        /// </summary>
        private bool isSettingPanelVisible = false;

        /// <summary>
        /// Starts false like the other flags declared without an initializer; being private, only
        /// members of this form can change it.
        /// </summary>
        private bool generatingGraphs = false;

        /// <summary>
        /// メニュー表示を行わないダイアログが表示中はtrue、それ以外はfalse
        /// </summary>
        private bool modalDialogVisible = false;

        /// <summary>ツールチップ表示用のコントロール</summary>
        private ToolTip ttVolume;

        /// <summary>
        /// Keyed by tile, so each UltraTile maps to at most one ToolTip here. Dictionary.Add with a
        /// tile already present throws ArgumentException, while the indexer setter replaces the old
        /// entry. It is created with the form, so it exists from construction and starts empty.
        /// </summary>
        private Dictionary<UltraTile, ToolTip> dicToolTip = new Dictionary<UltraTile, ToolTip>();

        /// <summary>進捗表示画面の完了待ち用</summary>
        private ManualResetEvent resetEvent = new ManualResetEvent(false);

        /// <summary>
        /// Null until assigned. It pairs with resetEvent above, which is created unsignaled
        /// (false), so a thread calling WaitOne on it blocks until Set is called. Being a
        /// ManualResetEvent, it stays signaled after Set until Reset is called, so a second wait
        /// would not block.
        /// </summary>
        private ProgressDialog dlg;

        /// <summary>再生位置初期化用ゼロ</summary>
        private int zero = 0;

        /// <summary>音量値保持用</summary>
        private double volume = 0;

        /// <summary>再生位置保持用</summary>
        private int lastValue = 0;

        /// <summary>一時的測定シグナル格納変数</summary>
        public Action<ChannelContext[]> AddTempChannels;

        // 速度表示用ストップウォッチ
        private Stopwatch sw = Stopwatch.StartNew();

        /// <summary>
        /// XML file reader held for the lifetime of the form.
        /// </summary>
        private VenusCore.FileReader.XMLFileRead m_xml = new VenusCore.FileReader.XMLFileRead();



        #endregion

        #region private 部

        /// <summary>
        /// 再生位置選択コントロール
        /// </summary>
        private TrackBar tracBar = new TrackBar();

        /// <summary>
        /// ツールストリップ用のコントロール
        /// </summary>
        private ToolStripControlHost toolHost;

        /// <summary>
        /// 再生制御クラスインスタンス
        /// </summary>
        VenusPlayControl PlayCtrl = new VenusPlayControl();

        /// <summary>
        /// Set to null explicitly; any member reading it before it is assigned must check for null
        /// or it throws NullReferenceException.
        /// </summary>
        VenusCommon.HaspInfo _HaspInfo = null;

        /// <summary>
        /// Starts true, so the dock manager counts as visible in the form's first state until
        /// something sets this to false.
        /// </summary>
        bool m_IsVisibleDockManager = true;
        /// <summary>
        /// Initial display pattern is VenusInfo.displayPattern.LARGE_FFT and stays so until another
        /// value is assigned.
        /// </summary>
        VenusInfo.displayPattern m_RangePattern = VenusInfo.displayPattern.LARGE_FFT;

        /// <summary>
        /// Starts false, which is also the bool default, so the explicit initializer does not
        /// change the starting value.
        /// </summary>
        bool m_WaitFlag = false;

        /// <summary>
        /// No initializer, so it is null until a WizardHelper is assigned; calls through it before
        /// then throw NullReferenceException.
        /// </summary>
        WizardHelper wizard;

        /// <summary>
        /// Both reader fields here start null and must be created before the form calls into either
        /// of them.
        /// </summary>
        ReadCommandLineFacade readCommandLine;
        ReadSXA1WRProject readSXA1WRProject;

        #endregion

        #region コントロール

        /// <summary>
        /// WinForms container for non-visual components such as timers and tooltips; disposing this
        /// container disposes the components that were added to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Control fields hold references only; declaring them creates no control, so each stays
        /// null until it is constructed and assigned.
        /// </summary>
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuEdit;
        private System.Windows.Forms.ToolStripMenuItem menuDisp;
        private System.Windows.Forms.ToolStripMenuItem menuSetting;
        private System.Windows.Forms.ToolStripMenuItem menuSoundReproducing;
        private System.Windows.Forms.ToolStripMenuItem menuHelp;
        /// <summary>
        /// Toolbar buttons whose names match menu items below. Each is a separate object, so
        /// enabling, disabling or checking one does not change its menu counterpart; both have to
        /// be updated to keep them in step.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolBtnAnalysisSettings;
        private System.Windows.Forms.ToolStripButton toolBtnCalibrationSettings;
        private System.Windows.Forms.ToolStripButton toolBtnAxisSetting;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolBtnPlayback;
        private System.Windows.Forms.ToolStripButton toolBtnPause;
        private System.Windows.Forms.ToolStripButton toolBtnStop;
        /// <summary>
        /// Infragistics docking manager. The auto-hide control, the four unpinned tab areas
        /// (bottom, top, right, left), the docking area and the dockable window declared next are
        /// the Infragistics parts used for docked and unpinned panes.
        /// </summary>
        private Infragistics.Win.UltraWinDock.UltraDockManager ultraDockManager1;
        private Infragistics.Win.UltraWinDock.AutoHideControl _VenusMainAutoHideControl;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _VenusMainUnpinnedTabAreaBottom;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _VenusMainUnpinnedTabAreaTop;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _VenusMainUnpinnedTabAreaRight;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _VenusMainUnpinnedTabAreaLeft;
        /// <summary>
        /// Infragistics tile panel; its tiles are of type UltraTile, the same type used as keys in
        /// dicToolTip.
        /// </summary>
        private Infragistics.Win.Misc.UltraTilePanel graphTilePanel;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ultraExplorerBar1;
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea1;
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl2;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl3;
        /// <summary>
        /// This and mainTreeGraphList2 are two separate instances of the same control type, so
        /// state changed in one is not seen by the other.
        /// </summary>
        private VenusGraphController.UserControllers.mainTreeGraphList mainTreeGraphList1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl4;
        private VenusGraphController.UserControllers.mainTreeTemplate mainTreeTemplate1;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panelCalibration;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// The field name differs from its type, SettingPanel; follow the type when tracing what
        /// this control does.
        /// </summary>
        private VenusGraphController.UserControllers.Settings.SettingPanel mainTreeAnalysis2;
        private VenusGraphController.UserControllers.mainTreeGraphList mainTreeGraphList2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolabelSound;
        private VenusGraphController.UserControllers.MonitorControl monitorControl1;
        /// <summary>
        /// ShowDialog on this dialog blocks until the user closes it; that is the period
        /// m_bIsSaveFlag is described as marking.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panelAnlyze;
        private System.Windows.Forms.Panel panelAxis;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.Panel panelDescription;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btnAnalysisStart;
        private System.Windows.Forms.Button btnAnalysisRange;
        private System.Windows.Forms.Button btnAnalysisList;
        private System.Windows.Forms.GroupBox grpGraphSize;
        private System.Windows.Forms.Button btnGraphSetting;
        private System.Windows.Forms.RadioButton rdoGraphSmall;
        private System.Windows.Forms.RadioButton rdoGraphMiddle;
        private System.Windows.Forms.RadioButton rdoGraphLarge;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox grpTemplate;
        private System.Windows.Forms.Button btnTemplateSetting;
        /// <summary>
        /// With no selection, a ComboBox reports SelectedIndex as -1 and SelectedItem as null, so
        /// code reading it before a template is chosen gets those values.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbTemplateList;
        private System.Windows.Forms.Panel panelTemplate;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.Button btnTemplateReading;
        private System.Windows.Forms.Button btnTemplateEditting;
        private System.Windows.Forms.Button btnTemplateSave;
        private VenusGraphController.UserControllers.TemplateChild templateChild1;
        private System.Windows.Forms.ToolStripMenuItem menuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem menuProductOpen;
        private System.Windows.Forms.ToolStripMenuItem menuFileClose;
        private System.Windows.Forms.ToolStripMenuItem menuProjectOpen;
        private System.Windows.Forms.ToolStripMenuItem menuProjectSave;
        private System.Windows.Forms.ToolStripMenuItem menuProjectSaveAs;
        private System.Windows.Forms.ToolStripMenuItem menuProjectClose;
        private System.Windows.Forms.ToolStripMenuItem menuClose;
        private System.Windows.Forms.ToolStripMenuItem menuCalibrationSettings;
        private System.Windows.Forms.ToolStripMenuItem menuAnalysisSettings;
        private System.Windows.Forms.ToolStripMenuItem menuAxisSetting;
        private System.Windows.Forms.ToolStripMenuItem menuTemplateSettings;
        private System.Windows.Forms.ToolStripMenuItem menuCalculationSettings;
        private System.Windows.Forms.ToolStripMenuItem menuOption;
        private System.Windows.Forms.ToolStripMenuItem menuDisplaySettingPanel;
        private System.Windows.Forms.ToolStripMenuItem menuDispFileInfo;
        private System.Windows.Forms.ToolStripMenuItem menuControlSize;
        private System.Windows.Forms.ToolStripMenuItem menuControlSizeLarge;
        private System.Windows.Forms.ToolStripMenuItem menuControlSizeMiddle;
        private System.Windows.Forms.ToolStripMenuItem menuControlSizeSmall;
        private System.Windows.Forms.ToolStripMenuItem menuControlVisible;
        private System.Windows.Forms.ToolStripMenuItem menuControlVisibleToolBer;
        private System.Windows.Forms.ToolStripMenuItem menuControlVisibleGraphSetting;
        private System.Windows.Forms.ToolStripMenuItem menuControlVisibleCalcResults;
        private System.Windows.Forms.ToolStripMenuItem menuOverlayPlot;
        private System.Windows.Forms.ToolStripMenuItem menuDuplicateGraph;
        private System.Windows.Forms.ToolStripMenuItem menuPlayback;
        private System.Windows.Forms.ToolStripMenuItem menuPause;
        private System.Windows.Forms.ToolStripMenuItem menuStop;
        private System.Windows.Forms.ToolStripMenuItem menuVolume;
        private System.Windows.Forms.ToolStripMenuItem menuVolumeUp;
        private System.Windows.Forms.ToolStripMenuItem menuVolumeDown;
        private System.Windows.Forms.ToolStripMenuItem menuHelpVersion;
        private System.Windows.Forms.ToolStripMenuItem menuHelpDispHtml;
        private System.Windows.Forms.ToolStripMenuItem menuWizStart;
        private System.Windows.Forms.ToolStripMenuItem menuTemplateLoad;
        private System.Windows.Forms.ToolStripMenuItem menuTemplateSave;
        private System.Windows.Forms.ToolStripMenuItem menuDisplayGraphListPanel;
        private System.Windows.Forms.ToolStripMenuItem menuColorbar;
        private System.Windows.Forms.ToolStripMenuItem menuUserMarker;
        private System.Windows.Forms.ToolStripMenuItem menuSaveDataInAnalysisRangeAs;
        private System.Windows.Forms.ToolStripMenuItem menuCaptureWindowAsBitmap;
        private System.Windows.Forms.ToolStripMenuItem menuCaptureGraphAsBitmap;
        private System.Windows.Forms.ToolStripMenuItem menuCopyCalculatedValuesAsFormattedText;
        private System.Windows.Forms.ToolStripMenuItem menuAddUserMarker;
        private System.Windows.Forms.ToolStripMenuItem menuEditUserMarkerNames;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        /// <summary>
        /// A System.Windows.Forms.Timer raises Tick on the UI thread, so its handler can touch
        /// controls directly but also blocks the window while it runs. It fires only after Enabled
        /// is set true or Start is called.
        /// </summary>
        private System.Windows.Forms.Timer tmrWavePlay;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button btnGraphDelete;
        private System.Windows.Forms.Button btnFileInfo;
        private System.Windows.Forms.Panel panelWizard;
        private VenusGraphController.UserControllers.NavigationWizard navigationWizard1;
        private System.Windows.Forms.Panel panelBatchWizard;
        private System.Windows.Forms.ToolStripMenuItem menuDisplayFormat;
        private System.Windows.Forms.ToolStripButton toolBtnDisplaySettingPanel;
        private System.Windows.Forms.ToolStripButton toolBtnDisplayGraphListPanel;
        private System.Windows.Forms.ToolStripButton toolBtnSaveProjectAs;
        private System.Windows.Forms.ToolStripButton toolBtnSaveFile;
        private System.Windows.Forms.ToolStripButton toolBtnStartWizard;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton toolBtnTemplateLoad;
        private System.Windows.Forms.ToolStripButton toolBtnTemplateSave;
        private System.Windows.Forms.ToolStripButton toolBtnOverlayPlot;
        private System.Windows.Forms.ToolStripButton toolBtnUserMarker;
        private System.Windows.Forms.ToolStripButton toolBtnOpenFile;
        private System.Windows.Forms.Panel panelMonitorCtrl;
        private System.Windows.Forms.Panel panelMainData;
        private System.Windows.Forms.Panel panelGaphTile;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button btnTemplateDelete;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.GroupBox ListDisplayGroup;
        private System.Windows.Forms.Button btnAxisSettingDisplay;
        private System.Windows.Forms.Button btnAnalysisSettingDisplay;
        private System.Windows.Forms.GroupBox displayChange;
        private System.Windows.Forms.RadioButton rdoListDisplay;
        private System.Windows.Forms.RadioButton rdoGraphDisplay;
        private VenusGraphController.UserControllers.TemplateAnalysis templateAnalysis1;
        private VenusGraphController.UserControllers.TemplateAxis templateAxis1;
        private System.Windows.Forms.Button btnTemplateBack;
        private System.Windows.Forms.Panel panelMonitorTile;
        private System.Windows.Forms.ToolStrip toolStrip1;
        /// <summary>
        /// Public, unlike every other control field here, so code outside the form can reach this
        /// drop-down directly, for example to read or change its DropDownItems.
        /// </summary>
        public System.Windows.Forms.ToolStripDropDownButton toolDropDownAddUserMarker;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem menuExchangeLeftPanel;
        /// <summary>
        /// Together with menuExchangeLeftPanel and menuGraphSizeDown, this has no toolbar button of
        /// matching name among these fields, so it is reached only through the menu.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem menuGraphSizeUp;
        private System.Windows.Forms.ToolStripMenuItem menuGraphSizeDown;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Panel panel7;
        /// <summary>
        /// Control fields end here; a new control needs both a field in this region and its
        /// construction and placement before the form is shown.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;

        #endregion
    }
}
