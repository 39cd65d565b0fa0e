using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Venus.Views
{
    public partial class OverwriteGraphDialog
    {
        /// <summary>
        /// 使用中のリソースをすべて解放します。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeGraph(int nGraphType)
        {
            // イベントの一時的解除
            this.txtFrequencyLower.Validated -= new System.EventHandler(this.txtFrequencyLower_Validated);
            this.txtFrequencyUpper.Validated -= new System.EventHandler(this.txtFrequencyUpper_Validated);
            this.txtFrequencyLower.Validating -= new System.ComponentModel.CancelEventHandler(this.txtFrequencyLower_Validating);
            this.txtFrequencyUpper.Validating -= new System.ComponentModel.CancelEventHandler(this.txtFrequencyUpper_Validating);
            this.cboFrequencyRange.SelectedIndexChanged -= new System.EventHandler(this.cboFrequencyRange_SelectedIndexChanged);
            this.tclList.SelectedIndexChanged -= new System.EventHandler(this.tclList_SelectedIndexChanged);
            this.tclList.Selecting -= new System.Windows.Forms.TabControlCancelEventHandler(this.tclList_Selecting);
            this.cmbABReverse.SelectedIndexChanged -= new System.EventHandler(this.cmbABReverse_SelectedIndexChanged);


            bool bothA = (nGraphType == 0 && !m_GInfoB.IsAvailable) || (nGraphType == 1 && !m_GInfoA.IsAvailable);
            bool setA = bothA || nGraphType == 0;
            bool setB = bothA || nGraphType == 1;

            // グラフ拡張が消える場合のイメージ消去
            if (bothA)
            {
                this.picHPF.Visible = false;
                this.picLPF.Visible = false;
                this.picFreqWeight.Visible = false;
                this.picIntegralDifferential.Visible = false;
                this.tChartDiff.Axes.Custom.Clear();
                this.tChartDiff.Axes.Left.Labels.Items.Clear();
                this.tChartDiff.Axes.Left.Title.Text = string.Empty;
                this.tChartDiff.Axes.Bottom.Labels.Items.Clear();
                this.tChartDiff.Axes.Bottom.StartPosition = 0;
                this.tChartDiff.Series.Clear();

                // 周波数レンジ選択
                if (cboFrequencyRange.DataSource != null)
                {
                    DataTable dt = cboFrequencyRange.DataSource as DataTable;
                    dt.Clear();
                    dt.Dispose();
                }
                chkLogDisp.Checked = false;
                chkLogDisp.Visible = false;
                cmbABReverse.SelectedIndex = 0;
                cmbABReverse.Visible = false;
                txtFrequencyUpper.Text = string.Empty;
                txtFrequencyLower.Text = string.Empty;
                cboFrequencyRange.Enabled = false;
                lblFrequencyLower.Visible = false;
                lblFrequencyUpper.Visible = false;
                txtFrequencyUpper.Visible = false;
                txtFrequencyLower.Visible = false;
                lblLowerUnit.Visible = false;
                lblUpperUnit.Visible = false;

                if (m_GInfoA.IsAvailable || m_GInfoB.IsAvailable)
                {
                    VenusCommon.Core.Instance.Project.LayerParameter = null;
                    foreach (VenusCore.Gears.Contexts.ChannelContext chCtx in VenusCommon.Core.Instance.Project.ChContexts)
                    {
                        chCtx.IsShowNotTargetLayerChange();
                    }
                }
                this.tChartDiff.Visible = false;
                this.lblCautionAddGraph.Visible = true;
            }

            if (setA)
            {
                this.lblCtlNameA.Font = new Font(this.lblCtlNameA.Font.FontFamily, this.lblCtlNameA.Font.Size, FontStyle.Regular);
                this.lblCtlNameA.ForeColor = Color.Black;
                this.lblLineA.Visible = false;
                this.lblLineA.Height = 1;
                this.lblGraphNameA.Text = string.Empty;
                this.lblCalcTypeA.Text = string.Empty;
                this.lblFrequencyWA.Text = string.Empty;
                this.lblCurrentXA.Text = string.Empty;
                this.lblStartDateA.Text = string.Empty;
                this.lblEndDateA.Text = string.Empty;
                this.btnClearA.Enabled = false;

                string sName;
                for (int i = 0; i < tChartDiff.Series.Count; )
                {
                    sName = this.tChartDiff.Series[i].Title;
                    if (sName.StartsWith(this.GRAPH_NAME_AP_A) ||
                        sName.StartsWith(this.GRAPH_NAME_POA_A) ||
                        sName.StartsWith(this.GRAPH_NAME_FREQ_A) ||
                        sName.StartsWith(this.GRAPH_NAME_AP_DIFF) ||
                        sName.StartsWith(this.GRAPH_NAME_POA_DIFF) ||
                        sName.StartsWith(this.GRAPH_NAME_FREQ_DIFF))
                    {
                        this.tChartDiff.Series.Remove(this.tChartDiff.Series[i]);
                    }
                    else
                    {
                        ++i;
                    }
                }

                this.m_GInfoA.ClearParam();

                DataTable dt;
                dt = dgvGraphA.DataSource as DataTable;
                if (dt != null)
                {
                    dt.Dispose();
                }
                dgvGraphA.DataSource = null;
                this.dgvGraphA.Enabled = false;

                this.m_ToolTipCursorDateA.Active = false;
                this.m_ToolTipCalcStartDateA.Active = false;
                this.m_ToolTipCalcEndDateA.Active = false;
            }

            if (setB)
            {
                this.lblCtlNameB.Font = new Font(this.lblCtlNameB.Font.FontFamily, this.lblCtlNameB.Font.Size, FontStyle.Regular);
                this.lblCtlNameB.ForeColor = Color.Black;
                this.lblLineB.Visible = false;
                this.lblLineB.Height = 1;
                this.lblGraphNameB.Text = string.Empty;
                this.lblCalcTypeB.Text = string.Empty;
                this.lblFrequencyWB.Text = string.Empty;
                this.lblCurrentXB.Text = string.Empty;
                this.lblStartDateB.Text = string.Empty;
                this.lblEndDateB.Text = string.Empty;
                this.btnClearB.Enabled = false;


                string sName;
                for (int i = 0; i < tChartDiff.Series.Count; )
                {
                    sName = this.tChartDiff.Series[i].Title;
                    if (sName.StartsWith(this.GRAPH_NAME_AP_B) ||
                        sName.StartsWith(this.GRAPH_NAME_POA_B) ||
                        sName.StartsWith(this.GRAPH_NAME_FREQ_B) ||
                        sName.StartsWith(this.GRAPH_NAME_AP_DIFF) ||
                        sName.StartsWith(this.GRAPH_NAME_POA_DIFF) ||
                        sName.StartsWith(this.GRAPH_NAME_FREQ_DIFF))
                    {
                        this.tChartDiff.Series.Remove(this.tChartDiff.Series[i]);
                    }
                    else
                    {
                        ++i;
                    }
                }

                this.m_GInfoB.ClearParam();

                DataTable dt;
                dt = dgvGraphB.DataSource as DataTable;
                if (dt != null)
                {
                    dt.Dispose();
                }
                dgvGraphB.DataSource = null;
                this.dgvGraphB.Enabled = false;

                this.m_ToolTipCursorDateB.Active = false;
                this.m_ToolTipCalcStartDateB.Active = false;
                this.m_ToolTipCalcEndDateB.Active = false;

            }
            
            this.m_GInfoDiff.ClearParam();

            DataTable dtDiff;
            dtDiff = dgvGraphDiff.DataSource as DataTable;
            if (dtDiff != null)
            {
                dtDiff.Dispose();
            }
            dgvGraphDiff.DataSource = null;
            this.dgvGraphDiff.Enabled = false;

            //イベント再設定
            this.txtFrequencyLower.Validated += new System.EventHandler(this.txtFrequencyLower_Validated);
            this.txtFrequencyUpper.Validated += new System.EventHandler(this.txtFrequencyUpper_Validated);
            this.txtFrequencyLower.Validating += new System.ComponentModel.CancelEventHandler(this.txtFrequencyLower_Validating);
            this.txtFrequencyUpper.Validating += new System.ComponentModel.CancelEventHandler(this.txtFrequencyUpper_Validating);
            this.cboFrequencyRange.SelectedIndexChanged += new System.EventHandler(this.cboFrequencyRange_SelectedIndexChanged);
            this.tclList.SelectedIndexChanged += new System.EventHandler(this.tclList_SelectedIndexChanged);
            this.tclList.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tclList_Selecting);
            this.cmbABReverse.SelectedIndexChanged += new System.EventHandler(this.cmbABReverse_SelectedIndexChanged);

            if (bothA || !setA)
            {
                this.tclList.SelectedTab = tpgA;
            }
            else if (!setB)
            {
                this.tclList.SelectedTab = tpgB;
            }
            VenusCommon.Core.Instance.Project.OverwriteGraphDialogIsFull = this.IsFull;
        }

        private void cmbABReverse_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Enabled = false;
                Cursor = Cursors.WaitCursor;
                double iCurrentX = CursorValue;
                MakeDiffGraphData(cmbABReverse.SelectedIndex == 1);
                ListCreate(this.dgvGraphDiff, this.m_GInfoDiff, cmbABReverse.SelectedIndex == 1);
                ListChangeRange();
                ListSelectedIndexChanged();
                CursorValue = iCurrentX;
            }
            finally { 
                Cursor = Cursors.Default;
                Enabled = true;
            }
        }

        private OverwriteGraphDialog.GraphInfo GetAvailableGraphInfo()
        {
            GraphInfo rc = null;
            if (this.m_GInfoA.IsAvailable)
            {
                rc = this.m_GInfoA;
            }
            else if (this.m_GInfoB.IsAvailable)
            {
                rc = this.m_GInfoB;
            }
            return rc;
        }

        private void dgvGraph_KeyDown(object sender, KeyEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;

            if (e.KeyCode == Keys.Up && dgv.CurrentCell.RowIndex == 0)
            {
                dgv.CurrentCell = dgv[dgv.CurrentCell.ColumnIndex, dgv.Rows.Count - 1];
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Down && dgv.CurrentCell.RowIndex == dgv.Rows.Count - 1)
            {
                dgv.CurrentCell = dgv[dgv.CurrentCell.ColumnIndex, 0];
                e.Handled = true;
            }
        }

        private void dgvGraph_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                e.IsInputKey = true;
            }
        }
    }
}
