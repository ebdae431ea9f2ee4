namespace WP_WillkommenTerminal_Videos
{
    partial class frmWillkommenterminal
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTime = new System.Windows.Forms.Label();
            this.lblContent = new System.Windows.Forms.Label();
            this.timer_Routine = new System.Windows.Forms.Timer(this.components);
            this.AxVLCPlugin2 = new AxAXVLC.AxVLCPlugin2();
            this.SuspendLayout();
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold);
            this.lblTime.ForeColor = System.Drawing.Color.White;
            this.lblTime.Location = new System.Drawing.Point(20, 20);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(0, 55);
            this.lblTime.TabIndex = 0;
            // 
            // lblContent
            // 
            this.lblContent.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold);
            this.lblContent.ForeColor = System.Drawing.Color.Yellow;
            this.lblContent.Location = new System.Drawing.Point(0, 300);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(1023, 200);
            this.lblContent.TabIndex = 1;
            this.lblContent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblContent.Visible = false;
            // 
            // timer_Routine
            // 
            this.timer_Routine.Interval = 1000;
            this.timer_Routine.Tick += new System.EventHandler(this.timer_Routine_Tick);
            // 
            // AxVLCPlugin2
            // 
            this.AxVLCPlugin2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AxVLCPlugin2.Name = "AxVLCPlugin2";
            this.AxVLCPlugin2.TabIndex = 2;
            // 
            // frmWillkommenterminal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblContent);
            this.Controls.Add(this.AxVLCPlugin2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmWillkommenterminal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Willkommenterminal";
            this.Load += new System.EventHandler(this.frmWillkommenterminal_Load);
            this.Shown += new System.EventHandler(this.frmWillkommenterminal_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Label lblContent;
        private System.Windows.Forms.Timer timer_Routine;
        private AxAXVLC.AxVLCPlugin2 AxVLCPlugin2;
    }
}
