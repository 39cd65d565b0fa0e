namespace VenusGraphController.UserControllers
{
    partial class ListGrid
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle timeCheckStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle freqCheckStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvTime = new System.Windows.Forms.DataGridView();
            this.timeColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.timeColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvFreq = new System.Windows.Forms.DataGridView();
            this.freqColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.freqColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.freqColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.freqColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.freqColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.freqColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spc = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFreq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spc)).BeginInit();
            this.spc.Panel1.SuspendLayout();
            this.spc.Panel2.SuspendLayout();
            this.spc.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvTime
            // 
            this.dgvTime.AllowUserToAddRows = false;
            this.dgvTime.AllowUserToDeleteRows = false;
            this.dgvTime.AllowUserToResizeColumns = false;
            this.dgvTime.AllowUserToResizeRows = false;
            this.dgvTime.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTime.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.timeColumn1,
            this.timeColumn2,
            this.timeColumn3,
            this.timeColumn4,
            this.timeColumn5,
            this.timeColumn6});
            this.dgvTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTime.Location = new System.Drawing.Point(0, 0);
            this.dgvTime.Margin = new System.Windows.Forms.Padding(0);
            this.dgvTime.MultiSelect = false;
            this.dgvTime.Name = "dgvTime";
            this.dgvTime.RowHeadersVisible = false;
            this.dgvTime.RowTemplate.Height = 16;
            this.dgvTime.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTime.Size = new System.Drawing.Size(585, 418);
            this.dgvTime.TabIndex = 0;
            // 
            // timeColumn1
            // 
            timeCheckStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            timeCheckStyle.NullValue = false;
            timeCheckStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.timeColumn1.DefaultCellStyle = timeCheckStyle;
            this.timeColumn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.timeColumn1.HeaderText = "";
            this.timeColumn1.Name = "timeColumn1";
            this.timeColumn1.ReadOnly = true;
            this.timeColumn1.Width = 20;
            // 
            // timeColumn2
            // 
            this.timeColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.timeColumn2.HeaderText = "timeColumn2";
            this.timeColumn2.Name = "timeColumn2";
            this.timeColumn2.ReadOnly = true;
            this.timeColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.timeColumn2.Width = 77;
            // 
            // timeColumn3
            // 
            this.timeColumn3.HeaderText = "";
            this.timeColumn3.Name = "timeColumn3";
            this.timeColumn3.ReadOnly = true;
            this.timeColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.timeColumn3.Width = 20;
            // 
            // timeColumn4
            // 
            this.timeColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.timeColumn4.HeaderText = "timeColumn4";
            this.timeColumn4.Name = "timeColumn4";
            this.timeColumn4.ReadOnly = true;
            this.timeColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // timeColumn5
            // 
            this.timeColumn5.HeaderText = "timeColumn5";
            this.timeColumn5.Name = "timeColumn5";
            this.timeColumn5.ReadOnly = true;
            this.timeColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.timeColumn5.Visible = false;
            // 
            // timeColumn6
            // 
            this.timeColumn6.HeaderText = "timeColumn6";
            this.timeColumn6.Name = "timeColumn6";
            this.timeColumn6.ReadOnly = true;
            this.timeColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.timeColumn6.Visible = false;
            // 
            // dgvFreq
            // 
            this.dgvFreq.AllowUserToAddRows = false;
            this.dgvFreq.AllowUserToDeleteRows = false;
            this.dgvFreq.AllowUserToResizeColumns = false;
            this.dgvFreq.AllowUserToResizeRows = false;
            this.dgvFreq.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFreq.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.freqColumn1,
            this.freqColumn2,
            this.freqColumn3,
            this.freqColumn4,
            this.freqColumn5,
            this.freqColumn6});
            this.dgvFreq.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFreq.Location = new System.Drawing.Point(0, 0);
            this.dgvFreq.Margin = new System.Windows.Forms.Padding(0);
            this.dgvFreq.MultiSelect = false;
            this.dgvFreq.Name = "dgvFreq";
            this.dgvFreq.RowHeadersVisible = false;
            this.dgvFreq.RowTemplate.Height = 16;
            this.dgvFreq.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFreq.Size = new System.Drawing.Size(564, 418);
            this.dgvFreq.TabIndex = 1;
            this.dgvFreq.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFreq_CellValueChanged);
            this.dgvFreq.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvFreq_CurrentCellDirtyStateChanged);
            this.dgvFreq.SelectionChanged += new System.EventHandler(this.dgvFreq_SelectionChanged);
            this.dgvFreq.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvFreq_KeyDown);
            this.dgvFreq.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvFreq_MouseDown);
            this.dgvFreq.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.dgvFreq_PreviewKeyDown);
            // 
            // freqColumn1
            // 
            freqCheckStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            freqCheckStyle.NullValue = false;
            freqCheckStyle.SelectionBackColor = System.Drawing.Color.White;
            freqCheckStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.freqColumn1.DefaultCellStyle = freqCheckStyle;
            this.freqColumn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.freqColumn1.HeaderText = "";
            this.freqColumn1.Name = "freqColumn1";
            this.freqColumn1.ReadOnly = false;
            this.freqColumn1.Width = 20;
            // 
            // freqColumn2
            // 
            this.freqColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.freqColumn2.HeaderText = "freqColumn2";
            this.freqColumn2.Name = "freqColumn2";
            this.freqColumn2.ReadOnly = true;
            this.freqColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.freqColumn2.Width = 75;
            // 
            // freqColumn3
            // 
            this.freqColumn3.HeaderText = "";
            this.freqColumn3.Name = "freqColumn3";
            this.freqColumn3.ReadOnly = true;
            this.freqColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.freqColumn3.Width = 20;
            // 
            // freqColumn4
            // 
            this.freqColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.freqColumn4.HeaderText = "freqColumn4";
            this.freqColumn4.Name = "freqColumn4";
            this.freqColumn4.ReadOnly = true;
            this.freqColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // freqColumn5
            // 
            this.freqColumn5.HeaderText = "freqColumn5";
            this.freqColumn5.Name = "freqColumn5";
            this.freqColumn5.ReadOnly = true;
            this.freqColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.freqColumn5.Visible = false;
            // 
            // freqColumn6
            // 
            this.freqColumn6.HeaderText = "freqColumn6";
            this.freqColumn6.Name = "freqColumn6";
            this.freqColumn6.ReadOnly = true;
            this.freqColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.freqColumn6.Visible = false;
            // 
            // spc
            // 
            this.spc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spc.IsSplitterFixed = true;
            this.spc.Location = new System.Drawing.Point(0, 0);
            this.spc.Name = "spc";
            // 
            // spc.Panel1
            // 
            this.spc.Panel1.Controls.Add(this.dgvTime);
            // 
            // spc.Panel2
            // 
            this.spc.Panel2.Controls.Add(this.dgvFreq);
            this.spc.Size = new System.Drawing.Size(1150, 418);
            this.spc.SplitterDistance = 585;
            this.spc.SplitterWidth = 1;
            this.spc.TabIndex = 1;
            // 
            // ListGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.spc);
            this.Name = "ListGrid";
            this.Size = new System.Drawing.Size(1150, 418);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFreq)).EndInit();
            this.spc.Panel1.ResumeLayout(false);
            this.spc.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spc)).EndInit();
            this.spc.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvTime;
        private System.Windows.Forms.DataGridView dgvFreq;
        private System.Windows.Forms.DataGridViewCheckBoxColumn timeColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeColumn6;
        private System.Windows.Forms.DataGridViewCheckBoxColumn freqColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn freqColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn freqColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn freqColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn freqColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn freqColumn6;
        private System.Windows.Forms.SplitContainer spc;
    }
}
