#define ReverseHook

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Security.Permissions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Haskellable.Code;
using Haskellable.Code.Monads.Maybe;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinExplorerBar;
using VenusGraphController;
using VenusGraphController.UserControllers;
using VenusGraphController.UserControllers.Settings;
using VenusGraphController.UserControllers.Batch;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCommon.Enum;
using VenusCore;
using VenusCore.FileReader;
using VenusCore.Gears;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project;
using Microsoft.DirectX.DirectSound;

namespace Venus.Views
{
    public partial class VenusMain : Form
    {
        #region XmlValueGetCalled...

        private string GetXmlText(string key)
        {
            return m_xml.GetXMLString(key, true);
        }

        #endregion

        #region Functions...

        private static void ShowNotSupportCommandLineMessage()
        {
            MsgBox.Show(
                "MESSAGE_TEXT_NOT_SUPPORT_COMMANDLINE",
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk,
                string.Empty);
        }

        private void ResetZoomUnlessCanceled(bool isCancel)
        {
            if (!isCancel)
            {
                this.monitorControl1.ResetZoom();
            }
        }

        #endregion

        private static bool IsOutside100MilliSecondsRange(ChannelContext context)
        {
            SelectRange r = context.Parameter.GetFFTFrameRange(context.Parameter.MonitorSelectRange);
            return !CommonFunction.GetInstance().Is100MilliSecondsIncludeRange(
                context,
                context.Parameter.ToCalcParameter(context.Project),
                r.Start,
                r.End);
        }

        #region TracBar...

#if ReverseHook

        private class TracBarProcHook : NativeWindow
        {
            private const int WM_KEYDOWN = 0x0100;

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == WM_KEYDOWN)
                {
                    Keys key = (Keys)m.WParam.ToInt32() & Keys.KeyCode;
                    if (key == Keys.Up) { key = Keys.Down; }
                    else if (key == Keys.Down) { key = Keys.Up; }
                    else if (key == Keys.Prior) { key = Keys.Next; }
                    else if (key == Keys.Next) { key = Keys.Prior; }

                    Int32 addInfo = new Int32();
                    addInfo = (int)0x7FFF0000;
                    int changedInfo = m.WParam.ToInt32() & addInfo;
                    m.WParam = (IntPtr)(changedInfo | ((int)key));
                }

                base.WndProc(ref m);
            }
        }
#endif

        #endregion

        private static bool IsLoadedItem(ChannelContext item)
        {
            return item.IsLoaded;
        }

        private static bool IsLoadedContext(ChannelContext x)
        {
            return x.IsLoaded;
        }

        #region Wizard...

        private partial class WizardHelper
        {
            private VenusMain mainWindow;
            private XMLFileRead xml;
            private string[] navititles;
            private string naviStr;

            public WizardHelper(VenusMain v)
            {
                mainWindow = v;
                xml = mainWindow.m_xml;
                navititles = new string[]
                {
                    xml.GetXMLString("lblWizardStart", true),
                    xml.GetXMLString("lblFileOpen", true),
                    xml.GetXMLString("lblWizardCalibrate", true),
                    xml.GetXMLString("lblAnlyze", true),
                    xml.GetXMLString("lblGraphAxis", true),
                    xml.GetXMLString("lblWizardComp", true)
                };
                naviStr = string.Join(" → ", navititles);
            }

            private void EnableTile(bool enable)
            {
                foreach (UltraTile tile in mainWindow.graphTilePanel.Tiles)
                {
                    TileMainGraph maingraph = (TileMainGraph)tile.Controls[0];
                    TileBaseLineBarGraph graph = (TileBaseLineBarGraph)maingraph.GraphControl;

                    graph.Enabled = enable;
                }
            }

            private void VisibleList(bool visible)
            {
                foreach (UltraTile tile in mainWindow.graphTilePanel.Tiles)
                {
                    TileMainGraph maingraph = (TileMainGraph)tile.Controls[0];
                    TileBaseLineBarGraph graph = (TileBaseLineBarGraph)maingraph.GraphControl;
                    graph.IsVisibleDockManager = visible;
                }
            }

            private void End()
            {
                VenusSettingData.GetInstance().IsWizerd = false;
                mainWindow.MainDisplaySetting(VenusInfo.displayPattern.OSC);
                mainWindow.MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.NORMAL);
                VisibleList(mainWindow.m_IsVisibleDockManager);
                EnableTile(true);
                UpdateCheckState();
            }

            private void UpdateCheckState()
            {
                if (mainWindow.ultraExplorerBar1.SelectedGroup == mainWindow.ultraExplorerBar1.Groups["groupAnalysis"])
                {
                    mainWindow.toolBtnDisplayGraphListPanel.Checked = false;
                    mainWindow.toolBtnDisplaySettingPanel.Checked = true;
                }
            }

            #region Page 1..

            public void Start()
            {
                ExtendAction.ToShowException(
                    Act.New(() =>
                    {
                        VenusSettingData.GetInstance().IsWizerd = true;
                        mainWindow.MainDisplaySetting(VenusInfo.displayPattern.OSC);
                        mainWindow.MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.DLG);
                        EnableTile(false);
                        VisibleList(false);
                        Page01();
                    }),
                    () =>
                    {
                        End();
                    });
            }

            private void Page01()
            {
                BatchHead head = null;
                Action remove = () =>
                {
                    head.Close();
                    mainWindow.Controls.Remove(head);
                    head = null;
                };

                head = new BatchHead(
                    null,
                    null,
                    () =>
                    {
                        remove();
                        Page02();
                    },
                    () =>
                    {
                        remove();
                        End();
                    },
                    null);

                head.SetTitle(xml.GetXMLString("TitleStart", true));
                head.SetText(xml.GetXMLString("TitleDetailStart", true));
                head.SetNavi(naviStr, navititles[0]);
                head.SetNextText(xml.GetXMLString("lblWizardStart", true));
                head.SetEndText(xml.GetXMLString("btnWizardCancel", true));

                mainWindow.SetHeadPosition(head);
                mainWindow.Controls.Add(head);

                ExtendAction.ToShowException(
                    Act.New(() => head.Show()),
                    () =>
                    {
                        head.ToMaybe().On(_ => remove());
                        End();
                    });
            }

            #endregion

            #region Page 2..

            private void Page02()
            {
                BatchHead head = null;
                Action remove = () =>
                {
                    head.Close();
                    mainWindow.Controls.Remove(head);
                    head = null;
                };

                head = new BatchHead(
                    () =>
                    {
                        mainWindow.resetEvent.Reset();
                        int before = Core.Instance.Project.ChContexts.Count(x => x.IsLoaded);
                        mainWindow.menuFileOpen_Click(null, null);
                        Action re = new Action(
                            () =>
                            {
                                mainWindow.resetEvent.WaitOne();
                                mainWindow.Invoke(
                                    new Action(() =>
                                    {
                                        mainWindow.MainDisplaySetting(VenusInfo.displayPattern.OSC);
                                        mainWindow.MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.DLG);
                                        mainWindow.Invalidate();
                                        mainWindow.Refresh();
                                        mainWindow.BringToFront();
                                        head.UpdateCanNext();
                                        int after = Core.Instance.Project.ChContexts.Count(x => x.IsLoaded);
                                        if (before < after)
                                        {
                                            remove();
                                            Page02_1();
                                            MsgBox.Show("added", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, string.Empty);
                                        }
                                        VisibleList(false);
                                        EnableTile(false);
                                    }));
                            });
                        Task.Factory.StartNew(re);
                    },
                    null,
                    () =>
                    {
                        remove();
                        Page02_1();
                    },
                    () =>
                    {
                        remove();
                        End();
                    },
                    () => Core.Instance.Project.ChContexts.Any(x => x.IsLoaded));
                head.SetTitle(xml.GetXMLString("TitleFileOpen", true));
                head.SetText(xml.GetXMLString("TitleDetailFileOpen", true));
                head.SetNavi(naviStr, navititles[1]);
                head.SetOtherText(xml.GetXMLString("btnFileOpen", true));
                head.SetNextText(xml.GetXMLString("btnWizardNext", true));
                head.SetEndText(xml.GetXMLString("btnWizardEnd", true));

                mainWindow.SetHeadPosition(head);
                mainWindow.Controls.Add(head);

                ExtendAction.ToShowException(
                    Act.New(() => head.Show()),
                    () =>
                    {
                        head.ToMaybe<BatchHead>().On(_ => remove());
                        End();
                    });
            }

            private void Page02_1()
            {
                BatchHead head = null;
                Action remove = () =>
                {
                    head.Close();
                    mainWindow.Controls.Remove(head);
                    head = null;
                };

                head = new BatchHead(
                    null,
                    () =>
                    {
                        remove();
                        Page02();
                    },
                    () =>
                    {
                        remove();
                        Page03();
                    },
                    () =>
                    {
                        remove();
                        End();
                    },
                    () => Core.Instance.Project.ChContexts.Any(x => x.IsLoaded));
                head.SetTitle(xml.GetXMLString("TitleFileOpen", true));
                head.SetText(xml.GetXMLString("TitleDetailFileOpen", true));
                head.SetNavi(naviStr, navititles[1]);
                head.SetOtherText(xml.GetXMLString("btnFileOpen", true));
                head.SetNextText(xml.GetXMLString("btnWizardNext", true));
                head.SetEndText(xml.GetXMLString("btnWizardEnd", true));
                head.SetReturnText(xml.GetXMLString("btnWizardReturn", true));

                mainWindow.SetHeadPosition(head);
                mainWindow.Controls.Add(head);

                ExtendAction.ToShowException(
                    Act.New(() => head.Show()),
                    () =>
                    {
                        head.ToMaybe<BatchHead>().On(_ => remove());
                        End();
                    });
            }

            #endregion

            #region Page 3 1/2..

            private void Page03()
            {
                BatchHead head = null;
                BatchControl body = null;

                Action remove = () =>
                {
                    head.Close();
                    mainWindow.Controls.Remove(head);
                    head = null;

                    body.Close();
                    mainWindow.Controls.Remove(body);
                    body = null;
                };

                Action afterCalibration = new Action(() =>
                {
                    mainWindow.ChangeTitleHeader(VenusSettingData.GetInstance().activePanel);
                    mainWindow.AllGraphRefresh(VenusMain.ProcMode.Calibration);
                    remove();
                    Page04();
                });

                head = new BatchHead(
                    null,
                    () =>
                    {
                        remove();
                        Page02();
                    },
                    () =>
                    {
                        remove();
                        Page05();
                    },
                    () =>
                    {
                        remove();
                        End();
                    },
                    null);

                body = new BatchControl(
                    Core.Instance.Project,
                    BatchMode.Calibration,
                    _ =>
                    {
                        var x = new CalibrationSetting();
                        x.CalibrationRangeRequest += (object s, RangeSelectEventArgs e) => { mainWindow.ShowCalibrationRange(e); };
                        return x;
                    },
                    afterCalibration,
                    null);

                head.SetTitle(xml.GetXMLString("TitleWizardCalibrate", true));
                head.SetText(xml.GetXMLString("TitleDetailWizardCalibrate", true));
                head.SetNextText(xml.GetXMLString("btnWizardNext", true));
                head.SetReturnText(xml.GetXMLString("btnWizardReturn", true));
                head.SetEndText(xml.GetXMLString("btnWizardEnd", true));

                head.SetNavi(naviStr, navititles[2]);

                mainWindow.SetHeadPosition(head);
                mainWindow.SetBodyPosition(body);

                mainWindow.Controls.Add(head);
                mainWindow.Controls.Add(body);

                ExtendAction.ToShowException(
                    Act.New(() =>
                    {
                        head.Show();
                        body.Show();
                    }),
                    () =>
                    {
                        if (head != null &&
                            body != null)
                        {
                            remove();
                        }

                        End();
                    });
            }

            #endregion

            #region Page 3/3..

            private void Page04()
            {
                BatchHead head = null;

                Action remove = () =>
                {
                    head.Close();
                    mainWindow.Controls.Remove(head);
                    head = null;
                };

                head = new BatchHead(
                    null,
                    () =>
                    {
                        remove();
                        Page03();
                    },
                    () =>
                    {
                        remove();
                        Page05();
                    },
                    () =>
                    {
                        remove();
                        End();
                    },
                    null);

                head.SetTitle(xml.GetXMLString("TitleWizardCalibrate", true));
                head.SetText(xml.GetXMLString("TitleDetailWizardCalibrate", true));
                head.SetNextText(xml.GetXMLString("btnWizardNext", true));
                head.SetReturnText(xml.GetXMLString("btnWizardReturn", true));
                head.SetEndText(xml.GetXMLString("btnWizardEnd", true));

                head.SetNavi(naviStr, navititles[2]);

                mainWindow.SetHeadPosition(head);
                mainWindow.Controls.Add(head);

                ExtendAction.ToShowException(
                    Act.New(() => head.Show()),
                    () =>
                    {
                        head.ToMaybe().On(_ => remove());
                        End();
                    });
            }

            #endregion
        }

        #endregion
    }
}
