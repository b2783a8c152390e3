using System.Windows.Forms;

namespace PropellerDebug
{
    partial class HelpForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.HelpRtf = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // HelpRtf
            // 
            this.HelpRtf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HelpRtf.Font = new System.Drawing.Font("Lucida Console", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpRtf.Location = new System.Drawing.Point(0, 0);
            this.HelpRtf.Name = "HelpRtf";
            this.HelpRtf.Size = new System.Drawing.Size(582, 345);
            this.HelpRtf.TabIndex = 0;
            this.HelpRtf.Text = "";
            // 
            // HelpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(582, 345);
            this.Controls.Add(this.HelpRtf);
            this.Name = "HelpForm";
            this.Text = "Debug Help";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RichTextBox HelpRtf;
    }
}
