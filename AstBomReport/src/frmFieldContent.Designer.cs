namespace AstBomReport
{
    partial class frmFieldContent
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFieldContent));
            this.TokenList = new System.Windows.Forms.ListBox();
            this.OutputFormatList = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.labelUserText = new System.Windows.Forms.Label();
            this.txtUserText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // TokenList
            // 
            this.TokenList.FormattingEnabled = true;
            resources.ApplyResources(this.TokenList, "TokenList");
            this.TokenList.Name = "TokenList";
            this.TokenList.SelectedIndexChanged += new System.EventHandler(this.TokenList_SelectedIndexChanged);
            // 
            // OutputFormatList
            // 
            this.OutputFormatList.FormattingEnabled = true;
            resources.ApplyResources(this.OutputFormatList, "OutputFormatList");
            this.OutputFormatList.Name = "OutputFormatList";
            this.OutputFormatList.SelectedIndexChanged += new System.EventHandler(this.OutputFormatList_SelectedIndexChanged);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // labelUserText
            // 
            resources.ApplyResources(this.labelUserText, "labelUserText");
            this.labelUserText.Name = "labelUserText";
            // 
            // txtUserText
            // 
            resources.ApplyResources(this.txtUserText, "txtUserText");
            this.txtUserText.Name = "txtUserText";
            // 
            // frmFieldContent
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.txtUserText);
            this.Controls.Add(this.labelUserText);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.OutputFormatList);
            this.Controls.Add(this.TokenList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFieldContent";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmFieldContent_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox TokenList;
        private System.Windows.Forms.ListBox OutputFormatList;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelUserText;
        private System.Windows.Forms.TextBox txtUserText;
    }
}
