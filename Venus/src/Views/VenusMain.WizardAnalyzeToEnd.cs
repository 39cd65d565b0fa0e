/*
 * Runs the final pages of a step-by-step wizard inside the main form: analysis settings, a page
 * shown after analysis, graph-axis settings and a completion page that offers saving. Each page
 * builds a BatchHead navigation header, and the settings pages also build a BatchControl body. The
 * page positions and adds these controls to the main window and shows them. A local remove closure
 * closes and detaches that page's controls before any move to another page. Page05's completion
 * step refreshes the graphs, waits on the main window's resetEvent on a worker task, and then
 * returns to the UI thread to open Page06.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusGraphController.UserControllers.Batch;
using VenusGraphController.UserControllers.Settings;


namespace Venus.Views
{
    public partial class VenusMain : Form
    {
        #region ウィザード関連

        /// <summary>
        /// Selects the kind of refresh passed to AllGraphRefresh; this file passes only Analysis
        /// and Axis.
        /// </summary>
        private enum ProcMode
        {
            Calibration = 0,
            Analysis = 1,
            Axis = 2,
            Template = 3,
            GvAnalysis = 4
        };

        private partial class WizardHelper
        {
            /// <summary>
            /// Analysis-settings page; its body's completion callback applies each channel's chosen
            /// range and runs the analysis refresh before moving on.
            /// </summary>
            private void Page05()
            {
                // Clears every channel's pending selection so a range left from an earlier visit
                // is not applied when GoNext runs.
                foreach (var item in VenusCommon.Core.Instance.Project.ChContexts)
                {
                    item.Parameter.MonitorSelectRangeTemp = new SelectRange();
                }
                BatchHead head = null;
                BatchControl body = null;
                // Assumes head and body are both set; nulling them lets the show-failure handler
                // tell whether removal already happened.
                System.Action remove = () =>
                {
                    head.Close();
                    mainWindow.Controls.Remove(head);
                    head = null;
                    body.Close();
                    mainWindow.Controls.Remove(body);
                    body = null;
                };

                System.Action GoNext = () =>
                {
                    mainWindow.ChangeTitleHeader(VenusSettingData.GetInstance().activePanel);

                    long avg;

                    foreach (var ch in VenusCommon.Core.Instance.Project.ChContexts)
                    {
                        var range = ch.Parameter.MonitorSelectRangeTemp;
                        // A zero pending range means nothing new was chosen, so the current
                        // MonitorSelectRange is kept and still pushed to the time graph below.
                        if (!range.IsZero)
                        {
                            // The average count is read before the range assignment and written
                            // back after it, so it is the same value once the range has changed.
                            avg = ch.Parameter.Analysis.AverageCount;
                            ch.Parameter.MonitorSelectRange = ch.Parameter.MonitorSelectRangeTemp;
                            ch.Parameter.MonitorSelectRangeTemp = new SelectRange();
                            ch.Parameter.Analysis.AverageCount = avg;
                        }
                        // The same range goes to both the TimeGraphCalcRange property and
                        // SetTimeGraphCalcRange.
                        ch.Parameter.TimeGraphCalcRange = ch.Parameter.MonitorSelectRange;
                        ch.Parameter.SetTimeGraphCalcRange(ch.Parameter.MonitorSelectRange);
                    }
                    // The event is reset before the refresh starts, so a signal raised during the
                    // refresh is not cleared and the WaitOne below can return.
                    mainWindow.resetEvent.Reset();

                    var ret = mainWindow.AllGraphRefresh(ProcMode.Analysis);
                    // Waiting happens on a pool thread so the UI thread is not blocked; Invoke
                    // brings removal and the next page back to the UI thread because they touch
                    // controls.
                    var t = new Action(() =>
                    {
                        mainWindow.resetEvent.WaitOne();
                        // If the refresh returns false or the wait was canceled, nothing happens
                        // and the settings page stays on screen.
                        if (ret && !WaitEventManager.Cluster.IsCanceled)
                        {
                            mainWindow.Invoke(new Action(() =>
                            {
                                remove();
                                Page06();
                            }));
                        }
                    });
                    Task.Factory.StartNew(t);
                };

                // Header callbacks are, in order, return, next and end; here next skips straight
                // to Page07 without running the analysis, which only the body's GoNext does.
                head = new BatchHead(null,
                                  () => { remove(); Page03(); },
                                  () => { remove(); Page07(); },
                                  () => { remove(); End(); });

                // The factory maps a setting name to its settings control; any other name throws
                // ArgumentException.
                body = new BatchControl(VenusCommon.Core.Instance.Project, VenusCommon.Enum.BatchMode.Analysis,
                                        (settingName) =>
                                        {
                                            switch (settingName)
                                            {
                                                case "AnalyzeSetting":
                                                    return new AnalyzeSetting();
                                                case "GvAnalyzeSetting":
                                                    return new GvAnalyzeSetting();
                                            }
                                            throw new ArgumentException();
                                        }, GoNext, mainWindow.ShowAnalyzeRange);

                // Header texts come from the localized XML strings; navititles[3] marks this step
                // in the navigation bar.
                head.SetTitle(xml.GetXMLString("TitleAnlyze", true));
                head.SetText(xml.GetXMLString("TitleDetailAnlyze", true));
                head.SetNextText(xml.GetXMLString("btnWizardNext", true));
                head.SetReturnText(xml.GetXMLString("btnWizardReturn", true));
                head.SetEndText(xml.GetXMLString("btnWizardEnd", true));
                head.SetNavi(naviStr, navititles[3]);

                mainWindow.SetHeadPosition(head);
                mainWindow.SetBodyPosition(body);
                mainWindow.Controls.Add(head);
                mainWindow.Controls.Add(body);

                // If showing fails, the fallback removes the controls if they are still present
                // and then ends the wizard.
                Act.New(() => { head.Show(); body.Show(); }).ToShowException(() =>
                {
                    if (head != null && body != null)
                    {
                        remove();
                    }
                    End();
                });

            }

            /// <summary>
            /// Header-only page shown after a successful analysis; return goes back to Page05 and
            /// next goes on to Page07.
            /// </summary>
            private void Page06()
            {
                BatchHead head = null;
                System.Action remove = () =>
                {
                    head.Close();
                    mainWindow.Controls.Remove(head);
                    head = null;
                };

                head = new BatchHead(null,
                                  () => { remove(); Page05(); },
                                  () => { remove(); Page07(); },
                                  () => { remove(); End(); });

                head.SetTitle(xml.GetXMLString("TitleAnlyze", true));
                head.SetText(xml.GetXMLString("TitleDetailAnlyze", true));
                head.SetNextText(xml.GetXMLString("btnWizardNext", true));
                head.SetReturnText(xml.GetXMLString("btnWizardReturn", true));
                head.SetEndText(xml.GetXMLString("btnWizardEnd", true));
                head.SetNavi(naviStr, navititles[3]);

                mainWindow.SetHeadPosition(head);
                mainWindow.Controls.Add(head);

                Act.New(() => {
                    head.Show();
                }).ToShowException(() =>
                {
                    head.ToMaybe().On(_ => remove());

                    End();
                });
            }

            /// <summary>
            /// Graph-axis settings page; unlike Page05, its completion step refreshes synchronously
            /// and moves on at once.
            /// </summary>
            private void Page07()
            {
                BatchHead head = null;
                BatchControl body = null;

                System.Action remove = () =>
                {
                    head.Close();
                    mainWindow.Controls.Remove(head);
                    head = null;
                    body.Close();
                    mainWindow.Controls.Remove(body);
                    body = null;
                };

                System.Action GoNext = () =>
                {
                    mainWindow.ChangeTitleHeader(VenusSettingData.GetInstance().activePanel);
                    // The refresh result is ignored, so Page09 opens whether or not the axis
                    // refresh succeeded.
                    mainWindow.AllGraphRefresh(ProcMode.Axis);
                    remove();
                    Page09();
                };

                head = new BatchHead(null,
                                  () => { remove(); Page05(); },
                                  () => { remove(); Page09(); },
                                  () => { remove(); End(); });

                // The factory ignores the setting name and always builds an AxisSetting.
                body = new BatchControl(VenusCommon.Core.Instance.Project, VenusCommon.Enum.BatchMode.Axis, _ => new AxisSetting(), GoNext);
                
                head.SetTitle(xml.GetXMLString("TitleGraphAxis", true));
                head.SetText(xml.GetXMLString("TitleDetailGraphAxis", true));
                head.SetNextText(xml.GetXMLString("btnWizardNext", true));
                head.SetReturnText(xml.GetXMLString("btnWizardReturn", true));
                head.SetEndText(xml.GetXMLString("btnWizardEnd", true));
                head.SetNavi(naviStr, navititles[4]);

                mainWindow.SetHeadPosition(head);
                mainWindow.SetBodyPosition(body);
                mainWindow.Controls.Add(head);
                mainWindow.Controls.Add(body);

                Act.New(() => { head.Show(); body.Show(); }).ToShowException(() =>
                {
                    if (head != null && body != null)
                    {
                        remove();
                    }
                    End();
                });
            }

            /// <summary>
            /// Completion page; its next button is relabelled as save.
            /// </summary>
            private void Page09()
            {
                BatchHead head = null;
                System.Action remove = () =>
                {
                    head.Close();
                    mainWindow.Controls.Remove(head);
                    head = null;
                };

                // Save calls the main window's save handler without removing the header, so the
                // page stays open after saving and can save again.
                head = new BatchHead(null,
                                  () => { remove(); Page07(); },
                                  () => { mainWindow.menuSaveDataInAnalysisRangeAs_Click(null, null); },
                                  () => { remove(); End(); });



                head.SetTitle(xml.GetXMLString("TitleWizardComp", true));
                head.SetText(xml.GetXMLString("TitleDetailWizardComp", true));
                head.SetNextText(xml.GetXMLString("btnWizardSave", true));
                head.SetReturnText(xml.GetXMLString("btnWizardReturn", true));
                head.SetEndText(xml.GetXMLString("btnWizardEnd", true));
                // navititles[5] marks the final step.
                head.SetNavi(naviStr, navititles[5]);

                mainWindow.SetHeadPosition(head);
                mainWindow.Controls.Add(head);

                Act.New(() =>
                {
                    head.Show();
                }).ToShowException(() =>
                {
                    head.ToMaybe().On(_ => remove());
                    End();
                });
            }
        }

        #endregion
    }
}
