/*
 * Builds and starts the main form: the constructor wires singletons, event handlers,
 * drag-and-drop, the volume trackbar and command-line readers, then the Load handler creates one
 * graph tile per channel and finally opens whatever was passed on the command line. Whether
 * `_HaspInfo.IsHaspKey` is set drives everything mode-related: without it a trial message appears
 * at startup and `ChangeMode` hides project, template, marker, overlay and volume controls and
 * adds "Viewer" to the title. Command-line paths go through `ReadCommandLineFacade`, whose readers
 * call back into `OpenProject`, `OpenFileMethod` or `OpenFile`.
 */
#region

using System.Reflection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Haskellable.Code;
using Haskellable.Code.Monads;
using Haskellable.Code.Monads.Either;
using Haskellable.Code.Monads.ExceptionalEither;
using Haskellable.Code.Monads.Maybe;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;

using Microsoft.DirectX.DirectSound;
using Drameza.CalculationModule;

using Venus.Controllers;

using VenusCommon;
using VenusCommon.Controllers;

using VenusCore.FileReader;
using VenusCore.Gears;
using VenusCore.Gears.Contexts;
using static VenusCore.Gears.Extensions;
using VenusCore.Gears.ModeManager;
using VenusCore.Gears.Modules.EventAggregator;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project;
using VenusCore.Gears.Project.CommandLine;
using VenusCore.Gears.Project.ProductOpen;



using VenusGraphController.UserControllers;
using VenusGraphController.UserControllers.Settings;
using Microsoft.Practices.Prism.ViewModel;
using GraphType= VenusCommon.Controllers.VenusInfo.GraphTypeKey;

#endregion


namespace Venus.Views
{
	#region
	/// <summary>
	/// The project main form
	/// </summary>
	public partial class VenusMain : Form 
	{
		/// <summary>
		/// Inatialize VenusMain instance
		/// </summary>
		public VenusMain()
		{
            // Writes a banner with the executing assembly's full name to the trace log, so each
            // run's entries can be told apart.
            this.TraceLog("------------------------------------------------");
            this.TraceLog(System.Reflection.Assembly.GetExecutingAssembly().GetName().ToString());
            this.TraceLog("------------------------------------------------");
            _HaspInfo = HaspInfo.Instance();

            // Without the key, a trial notice is shown before the form is built; startup still
            // continues.
            if(!_HaspInfo.IsHaspKey)
            {
                // Drops the first entry, which is the program's own path, leaving only the user's
                // arguments.
                var items = Environment.GetCommandLineArgs().Skip(1).ToArray();
                if(items.Length > 0)
                {
                    // Only the first argument is checked: a directory or a name ending in ".as70"
                    // (any case, e.g. "sample.AS70") gets the project-open trial text, and
                    // anything else gets the run text.
                    if(Directory.Exists(items[0]) || items[0].EndsWith(".as70", StringComparison.OrdinalIgnoreCase))
                    {
                        var xmlfileread = new XMLFileRead();
                        string strMessage = xmlfileread.GetXMLString("MESSAGE_TEXT_TRIAL_VERSION_PROJECT_OPEN", true);
                        strMessage = ModeManager.New().CurrentMode.GetVirsionTitle(strMessage);
                        MsgBox.Show(strMessage, MessageBoxButtons.OK, MessageBoxIcon.Information, "");
                    }else
                    {
                        var xmlfileread = new XMLFileRead();
                        string strMessage = xmlfileread.GetXMLString("MESSAGE_TEXT_TRIAL_VERSION_RUN", true);
                        strMessage = ModeManager.New().CurrentMode.GetVirsionTitle(strMessage);
                        MsgBox.Show(strMessage, MessageBoxButtons.OK, MessageBoxIcon.Information, "");
                    }
                }else
                {
                    var xmlfileread = new XMLFileRead();
                    string strMessage = xmlfileread.GetXMLString("MESSAGE_TEXT_TRIAL_VERSION_RUN", true);
                    strMessage = ModeManager.New().CurrentMode.GetVirsionTitle(strMessage);
                    MsgBox.Show(strMessage, MessageBoxButtons.OK, MessageBoxIcon.Information, "");
                }

            }
            // Stops playback and switches menus to the IN_PLAYING state before a voice memo plays,
            // then restores PROJECT_NEW menus when it is done.
            Core.Instance.EventAggregator.WillPlayVoiceMemo.Event += new Action<object>(WillPlayVoiceMemo_Event);
            Core.Instance.EventAggregator.DonePlayVoiceMemo.Event += new Action(DonePlayVoiceMemo_Event);


            // The reader gets three callbacks: a resource-string lookup through `m_xml`, an error
            // handler and the method that opens the resulting file list.
            readSXA1WRProject = new ReadSXA1WRProject((key)=>m_xml.GetXMLString(key, true)
                                , e => ProductOpenError(e), files => OpenFile(files));
            // Readers are given in this order, and the final lambda shows the not-supported
            // message for arguments none of them accepts.
            readCommandLine = new ReadCommandLineFacade(new IReadCommandLine[]
            {
                new ReadAs70Project(_HaspInfo.IsHaspKey, path=>OpenProject(path))
                , new ReadWavFiles(fs=>CanOpenFiles(fs), fs=>OpenFileMethod(fs))
                , this.readSXA1WRProject
            }, () =>
            {
                MsgBox.Show("MESSAGE_TEXT_NOT_SUPPORT_COMMANDLINE", MessageBoxButtons.OK, MessageBoxIcon.Information, "");
            });

			// Manual placement means the form uses its own `Location` instead of a Windows-chosen
			// position.
			StartPosition = FormStartPosition.Manual;

            this.MinimumSize = new Size(1024, 768);


            // These singleton settings and project infos are set before `InitializeComponent` so
            // the designer-created controls see them.
            VenusSettingData.GetInstance().IsJapanease = true;
            VenusSettingData.GetInstance().IsWizerd = false;

			CommonFunction.GetInstance().InitializeProjectInfo();
			CommonFunction.GetInstance().InitializeVenusProjectInfo();

			// Every control referenced below is created here, so all handler wiring must stay
			// after this call.
			InitializeComponent();

			
			// Panels stay hidden until a project or graph is loaded; the analysis tree is made
			// visible again at the end of `VenusMain_Load`.
			panelMain.Visible = false;
			panelCalibration.Visible = false;
		    panelAnlyze.Visible = false;
			panelAxis.Visible = false;
			mainTreeAnalysis2.Visible = false;

		    this.mainTreeGraphList2.ClickCell += mainTreeGraphList2_ClickCell;
            this.mainTreeGraphList2.AfterExitEditMode += mainTreeGraphList2_AfterExitEdit;
            this.mainTreeGraphList2.BeforeEnterEditMode += mainTreeGraphList2_BeforeEnterEditMode;

            this.mainTreeGraphList2.GridDragDrop += mainTreeGraphList2_GridDragDrop;
            this.mainTreeGraphList2.FileDragDrop += mainTreeGraphList2_FileDragDrop;
            this.mainTreeGraphList2.NoChanged += mainTreeGraphList2_NoChanged;


            this.monitorControl1.ChangeSelectRange += new EventHandler<MonitorControl.ChangeSelectRangeEventArgs>(monitorControl_ChangeSelectRange);
            this.monitorControl1.ChangeSelectionGraph += new MonitorControl.ChangeSelectionGraphEventHandler(monitorControl_ChangeSelectionGraph);

		    this.graphTilePanel.Resize += graphTilePanel_Resize;

            Core.Instance.SetCurrentThreadCulture();

			// The form, explorer bar and dockable window all share the same drag handlers, so a
			// drop on any of them is treated the same.
			AllowDrop = true;
			DragEnter += VenusMain_DragEnter;

			DragDrop += VenusMain_DragDrop;

			ultraExplorerBar1.AllowDrop = true;
			ultraExplorerBar1.DragEnter += VenusMain_DragEnter;

			ultraExplorerBar1.DragDrop += VenusMain_DragDrop;

			dockableWindow1.AllowDrop = true;
			dockableWindow1.DragEnter += VenusMain_DragEnter;

			dockableWindow1.DragDrop += VenusMain_DragDrop;

			// Starts with no project and nothing to save.
			m_bIsSaveFlag = false;
			m_bIsProjectExist = false;

			wizard = new WizardHelper(this);
			
			Core.Instance.Project.AppSetting.InfoWindow.VenusVersion = Application.ProductVersion.ToString();
			Core.Instance.Project.AppSetting.InfoWindow.MarkerTypeSelect = 0;



			// Wrapping the trackbar in a host lets it sit on `toolStrip1`; its height is matched
			// to the strip below.
			toolHost = new ToolStripControlHost(this.tracBar);
			this.tracBar.AutoSize = false;
			this.tracBar.TickStyle = TickStyle.BottomRight;
			this.tracBar.Size = new Size(100, toolStrip1.Height);
			this.tracBar.Minimum = ApplicationSetting.MIN_VOLUME;
			this.tracBar.Maximum = ApplicationSetting.MAX_VOLUME;
			
			
			// Starts the slider at half the range, e.g. 50 for a range of 0 to 100; `zero` keeps
			// the same value.
			tracBar.Value = (tracBar.Maximum - tracBar.Minimum) / 2;
			
			this.ttVolume.SetToolTip(tracBar, "0");
			this.tracBar.ValueChanged += new EventHandler(trkVoiceAdjust_ValueChanged);

			this.toolStrip1.Items.Add(this.toolHost);

			zero = (tracBar.Maximum - tracBar.Minimum) / 2;

            TracBarProcHook tracBarProcHook = new TracBarProcHook();
            // Attaches the hook to the trackbar's window handle so it can see that control's
            // window messages.
            tracBarProcHook.AssignHandle(tracBar.Handle);


			// Must run after `toolHost` and `tracBar` are set up, because `ChangeMode` sets
			// `toolHost.Visible` and `tracBar.Value`.
			ChangeMode();


			// Fills the calibration helper's unit labels from the localized resources.
			var xmlFileRead = new XMLFileRead();
			UpdateCalibrationHelper.SensitivityUnitCaseOfdB = xmlFileRead.GetXMLString("RESOURCE_BASIC_VALUE_1V_PA",true);
			UpdateCalibrationHelper.SensitivityUnitCaseOfVolt = xmlFileRead.GetXMLString("RESOURCE_BASIC_VALUE_MV_M_S2", true); 
			UpdateCalibrationHelper.SignalUnitCaseOfdB = xmlFileRead.GetXMLString("RESOURCE_BASIC_DB", true);
		}

        void mainTreeGraphList2_NoChanged()
        {
            // Reformats the monitor's graph selector in NORMAL mode for the currently active
            // panel.
            monitorControl1.FormatcmbGaphInfo(VenusCommon.CommonConst.MONITOR_GRAPH_MODE.NORMAL, VenusSettingData.GetInstance().activePanel);
        }
        void DonePlayVoiceMemo_Event()
        {
            MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.PROJECT_NEW);

        }

        void WillPlayVoiceMemo_Event(object arg)
        {
            toolBtnStop_Click(this.toolBtnStop, EventArgs.Empty);
            MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.IN_PLAYING);
        }

        /// <summary>
        /// Applies the key-dependent mode to the title, volume, menus, toolbar buttons, analysis
        /// tree and every existing graph tile.
        /// </summary>
        private void ChangeMode()
        {
            bool isEasyMode = _HaspInfo.IsHaspKey;

            string tempTitel;
            // An unnamed project shows the localized new-project title; otherwise the project's
            // own name is used.
            if (string.IsNullOrEmpty(Core.Instance.Project.Name))
            {
                tempTitel = m_xml.GetXMLString("WindowTitleMainNewProject", VenusSettingData.GetInstance().IsJapanease);
            }
            else
            {
                tempTitel = Core.Instance.Project.Name;
            }

            var title = m_xml.GetXMLString("WindowTitleMain", VenusSettingData.GetInstance().IsJapanease);
            var viewString = (isEasyMode) ? "" : "Viewer";

            var modeManager  = ModeManager.New();
            title = modeManager.CurrentMode.GetTitleMain(title, tempTitel, viewString);

            Text = title;

            // With the key, the volume comes from the project's saved value; without it, it resets
            // to half the range.
            this.tracBar.Value = isEasyMode ? Core.Instance.Project.AppSetting.InfoWindow.VolumeNum : (tracBar.Maximum - tracBar.Minimum) / 2;

            toolStripSeparator3.Visible = isEasyMode;

            menuProjectOpen.Enabled = menuProjectOpen.Visible = isEasyMode;
            menuProjectSave.Enabled = menuProjectSave.Visible = isEasyMode;
            menuProjectSaveAs.Enabled = menuProjectSaveAs.Visible = isEasyMode;
            menuProjectClose.Enabled = menuProjectClose.Visible = isEasyMode;
            menuTemplateSettings.Enabled = menuTemplateSettings.Visible = isEasyMode;

            this.menuColorbar.Enabled = isEasyMode;
            this.menuColorbar.Visible = isEasyMode;
            this.menuOverlayPlot.Enabled = isEasyMode;
            this.menuOverlayPlot.Visible = isEasyMode;

            this.menuUserMarker.Enabled = isEasyMode;
            this.menuUserMarker.Visible = isEasyMode;
            this.menuAddUserMarker.Enabled = isEasyMode;
            this.menuAddUserMarker.Visible = isEasyMode;

            toolStripSeparator9.Visible = this.toolStripSeparator10.Visible = this.menuVolume.Enabled = this.menuVolume.Visible = isEasyMode;

            this.toolBtnSaveProjectAs.Visible = isEasyMode;
            this.toolBtnTemplateLoad.Visible = isEasyMode;
            this.toolBtnTemplateSave.Visible = isEasyMode;

            this.toolBtnOverlayPlot.Visible = isEasyMode;
            this.toolBtnUserMarker.Visible = isEasyMode;
            this.toolDropDownAddUserMarker.Visible = isEasyMode;

            this.toolabelSound.Visible = isEasyMode;
            this.toolHost.Visible = isEasyMode;

            

            mainTreeAnalysis2.ChangeMode(isEasyMode);

            // Each tile's control and graph are cast directly, so a tile of any other type throws
            // `InvalidCastException` here.
            for (int i = 0; i < graphTilePanel.Tiles.Count; i++)
            {
                var tile = (TileMainGraph)graphTilePanel.Tiles[i].Control;
                var tileBaseLineBarGraph = (TileBaseLineBarGraph)tile.GraphControl;

                tileBaseLineBarGraph.ChangeMode(isEasyMode);
            }
        }

        /// <summary>
        /// Layout is suspended while the tiles and playback controller are built, and resumed in
        /// `finally` even if loading fails.
        /// </summary>
        private void VenusMain_Load(object sender, EventArgs e)
        {
            try
            {
                this.SuspendLayout();

                InitializeMainDisplay();

                // The playback controller gets the form, seek and completion callbacks, and reads
                // the volume through `GetVolume`.
                PlayCtrl = new Venus.Controllers.VenusPlayControl();

                PlayCtrl.Form = this;
                PlayCtrl.SeekValueChanged += new EventHandler<SeekValueChangedEventArgs>(PlayCtrl_SeekValueChanged);
                PlayCtrl.PlayComplete += new EventHandler(PlayCtrl_PlayComplete);
                PlayCtrl.GetVolume = GetVolume;

                VenusCommon.CommonData.Current = DateTime.Now;
                this.monitorControl1.UpdateTimeFormat();

                // Creates one line-graph tile per channel context and then reads `Tiles[i]`, so
                // this relies on tile i belonging to channel i; tiles stay disabled until data
                // arrives.
                for (int i = 0; i < Core.Instance.Project.ChContexts.Length; i++)
                {
                    CreateTiles(Core.Instance.Project.ChContexts[i], GraphType.XLINEGRAPH);
                    ((TileBaseLineBarGraph)((TileMainGraph)this.graphTilePanel.Tiles[i].Control).GraphControl).SettingData(Core.Instance.Project.ChContexts[i]);
                    this.graphTilePanel.Tiles[i].Enabled = false;
                    // Each channel's parameter changes are watched so the view can react to them.
                    Core.Instance.Project.ChContexts[i].Parameter.PropertyChanged += ChContextParameter_PropertyChanged;
                }

                // `PerformClick` runs the menu handlers as a user click would, applying the small
                // control size and showing the graph list panel.
                menuControlSizeSmall.PerformClick();
                menuDisplayGraphListPanel.PerformClick();

                this.SetToolDropDownAddUserMarkerItem();

                btnGraphDelete.Enabled = false;
                btnFileInfo.Enabled = false;

                this.MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.PROJECT_NEW);

                Core.Instance.Project.AppSetting.PropertyChanged += new PropertyChangedEventHandler(AppSetting_PropertyChanged);
                // The progress dialog is created before the command line runs so opening files can
                // report progress.
                dlg=new ProgressDialog(WaitEventManager.Cluster,this);
                // Runs last so every control, tile and handler is ready before any file is opened.
                ExecuteCommandLine(Environment.GetCommandLineArgs().Skip(1).ToArray());
            }
            catch (System.IO.IOException ex)
            {
                this.TraceLog(ex);
                System.Console.WriteLine(ex.Message);

                //Error（ファイルが見つからない）が発生しました。
                MsgBox.Show("MESSAGE_TEXT_CATCH_FILENOTFOUND_EXCEPTION", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
            }
            catch (System.Exception ex)
            {
                this.TraceLog(ex);
                System.Console.WriteLine(ex.Message);
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // The analysis tree hidden in the constructor is shown whether loading succeeded
                // or not.
                mainTreeAnalysis2.Visible = true;

                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Rebuilds the add-marker drop-down from the ten marker type names in the project's dialog
        /// settings.
        /// </summary>
        void SetToolDropDownAddUserMarkerItem()
        {
            // Clearing first means repeated calls replace the items instead of appending, and each
            // new item gets one `Click` handler.
            toolDropDownAddUserMarker.DropDownItems.Clear();
            toolDropDownAddUserMarker.DropDownItems.Add(Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn01);
            toolDropDownAddUserMarker.DropDownItems.Add(Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn02);
            toolDropDownAddUserMarker.DropDownItems.Add(Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn03);
            toolDropDownAddUserMarker.DropDownItems.Add(Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn04);
            toolDropDownAddUserMarker.DropDownItems.Add(Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn05);
            toolDropDownAddUserMarker.DropDownItems.Add(Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn06);
            toolDropDownAddUserMarker.DropDownItems.Add(Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn07);
            toolDropDownAddUserMarker.DropDownItems.Add(Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn08);
            toolDropDownAddUserMarker.DropDownItems.Add(Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn09);
            toolDropDownAddUserMarker.DropDownItems.Add(Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn10);

            for (int i = 0; i < toolDropDownAddUserMarker.DropDownItems.Count; i++)
            {
                // Each item is sized like the drop-down button, so the list is exactly as wide as
                // the button.
                toolDropDownAddUserMarker.DropDownItems[i].AutoSize = false;
                toolDropDownAddUserMarker.DropDownItems[i].Size = toolDropDownAddUserMarker.Size;
                toolDropDownAddUserMarker.DropDownItems[i].DisplayStyle = ToolStripItemDisplayStyle.Text;
                toolDropDownAddUserMarker.DropDownItems[i].Click += toolDropDownAddUserMarker_Click;
            }

            toolDropDownAddUserMarker.DropDown.AutoSize = false;
            toolDropDownAddUserMarker.DropDown.Width = toolDropDownAddUserMarker.Width;

            // Shows the selected marker name; `MarkerTypeSelect` must be 0 to 9, and the
            // constructor sets it to 0.
            this.toolDropDownAddUserMarker.Text = this.toolDropDownAddUserMarker.DropDownItems[Core.Instance.Project.AppSetting.InfoWindow.MarkerTypeSelect].Text;
        }

        void ExecuteCommandLine(string[] lines)
        {
            this.Cursor = Cursors.WaitCursor;
            // Wraps the read so that an exception becomes the Left side of the result instead of
            // escaping `VenusMain_Load`.
            var result = Fn.New(()=> { this.ReadFiles(lines); return true; }).ToExceptional();
            // The cursor is restored before any error dialog is shown.
            this.Cursor = Cursors.Default;
            result.OnLeft(this.ShowError);
        }

        /// <summary>
        /// ファイル全てを開く
        /// </summary>
        /// <param name="args">Open対象の全ファイル</param>
        void ReadFiles(IEnumerable<string> args)
        {
            // A null list means the arguments gave nothing to open, so nothing happens.
            var result = this.readCommandLine.GetFileList(args);
            if(result != null)
            {
                this.OpenFile(result);
            }
        }

        void OpenFileMethod(IEnumerable<string> fs)
        {
            // Builds an order that reads every file with no markers; an empty sequence makes
            // `FileAndMarkers` null through `Return(null)`.
            var fileOrder= new OpenFileOrder
            {
                ReadMode = ReadMode.All
                , FileAndMarkers = (from f in fs.ToMaybe()
                                    where f.Count() > 0
                                    let files = f.Select(file => new OrderedFileAndMarkers
                                    {
                                        FilePath = file
                                        ,Markers=null
                                    })
                                    let list = files.ToArray()
                                    select list)
                                    .Return(null)
                          
            };
            // Empty input stops here; no graphs are generated.
            if (fs.Count() > 0)
            {
                var containsTemplate = VenusCommon.Core.Instance.Project.isTemplateLoaded;
                generatingGraphs = true;

                // `PreGenerationGraphs` may change `containsTemplate` through `ref`; a negative
                // result skips generating the graphs.
                var num = PreGenerationGraphs(fileOrder, ref containsTemplate);
                if (num >= 0)
                {
                    GenerationGraphs(num, fs.Count(),containsTemplate,null,null);                
                }
            }
        }

        /// <summary>
        /// Returns only the yes/no part of `CanOpenFilesWithReason` and drops the reason, as
        /// `ReadWavFiles` needs a plain predicate.
        /// </summary>
        bool CanOpenFiles(IEnumerable<string> fs)
        {
            var result = this.CanOpenFilesWithReason(fs);
            return result.Item1;
        }

	}
	#endregion
}
