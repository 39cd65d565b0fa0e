namespace VenusGraphController.UserControllers
{
    public partial class TileMainGraph
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelGraph;

        protected override void Dispose(bool disposing)
        {
            if (this.mOpacityLabel != null)
            {
                this.Controls.Remove(this.mOpacityLabel);
                this.mOpacityLabel.Dispose();
                this.mOpacityLabel = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelGraph = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelGraph
            // 
            this.panelGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGraph.Location = new System.Drawing.Point(0, 0);
            this.panelGraph.Name = "panelGraph";
            this.panelGraph.Size = new System.Drawing.Size(544, 185);
            this.panelGraph.TabIndex = 0;
            // 
            // TileMainGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelGraph);
            this.Name = "TileMainGraph";
            this.Size = new System.Drawing.Size(544, 185);
            this.ResumeLayout(false);
        }
    }
}
