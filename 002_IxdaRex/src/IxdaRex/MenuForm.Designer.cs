namespace IxdaRex {
  partial class MenuForm {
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
      this.lbl_Account = new System.Windows.Forms.Label();
      this.txt_Account = new System.Windows.Forms.TextBox();
      this.btn_Register = new System.Windows.Forms.Button();
      this.btn_Diagnostic = new System.Windows.Forms.Button();
      this.SuspendLayout();
      //
      // lbl_Account
      //
      this.lbl_Account.AutoSize = true;
      this.lbl_Account.Location = new System.Drawing.Point(12, 18);
      this.lbl_Account.Name = "lbl_Account";
      this.lbl_Account.Text = "アカウント";
      //
      // txt_Account
      //
      this.txt_Account.Location = new System.Drawing.Point(100, 15);
      this.txt_Account.Name = "txt_Account";
      this.txt_Account.Size = new System.Drawing.Size(220, 19);
      this.txt_Account.TabIndex = 0;
      //
      // btn_Register
      //
      this.btn_Register.Location = new System.Drawing.Point(100, 50);
      this.btn_Register.Name = "btn_Register";
      this.btn_Register.Size = new System.Drawing.Size(105, 28);
      this.btn_Register.TabIndex = 1;
      this.btn_Register.Text = "端末登録";
      this.btn_Register.Click += new System.EventHandler(this.btn_Register_Click);
      //
      // btn_Diagnostic
      //
      this.btn_Diagnostic.Location = new System.Drawing.Point(215, 50);
      this.btn_Diagnostic.Name = "btn_Diagnostic";
      this.btn_Diagnostic.Size = new System.Drawing.Size(105, 28);
      this.btn_Diagnostic.TabIndex = 2;
      this.btn_Diagnostic.Text = "端末診断";
      this.btn_Diagnostic.Click += new System.EventHandler(this.btn_Diagnostic_Click);
      //
      // MenuForm
      //
      this.AcceptButton = this.btn_Register;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(340, 95);
      this.Controls.Add(this.btn_Diagnostic);
      this.Controls.Add(this.btn_Register);
      this.Controls.Add(this.txt_Account);
      this.Controls.Add(this.lbl_Account);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.Name = "MenuForm";
      this.Text = "IxdaRex";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Label lbl_Account;
    private System.Windows.Forms.TextBox txt_Account;
    private System.Windows.Forms.Button btn_Register;
    private System.Windows.Forms.Button btn_Diagnostic;
  }
}
