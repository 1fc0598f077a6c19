namespace IxdaRex {
  partial class DiagnosticForm {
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiagnosticForm));
      this.lbl_TerminalRegistration = new System.Windows.Forms.Label();
      this.lbl_LastAuthenticationTtime = new System.Windows.Forms.Label();
      this.lbl_BrowserYouUse = new System.Windows.Forms.Label();
      this.lbl_TerminalRegistration_data = new System.Windows.Forms.Label();
      this.lbl_LastAuthenticationTime_Data = new System.Windows.Forms.Label();
      this.lbl_BrowserYouUse_Data = new System.Windows.Forms.Label();
      this.SuspendLayout();
      //
      // lbl_TerminalRegistration
      //
      resources.ApplyResources(this.lbl_TerminalRegistration, "lbl_TerminalRegistration");
      this.lbl_TerminalRegistration.Name = "lbl_TerminalRegistration";
      //
      // lbl_LastAuthenticationTtime
      //
      resources.ApplyResources(this.lbl_LastAuthenticationTtime, "lbl_LastAuthenticationTtime");
      this.lbl_LastAuthenticationTtime.Name = "lbl_LastAuthenticationTtime";
      //
      // lbl_BrowserYouUse
      //
      resources.ApplyResources(this.lbl_BrowserYouUse, "lbl_BrowserYouUse");
      this.lbl_BrowserYouUse.Name = "lbl_BrowserYouUse";
      //
      // lbl_TerminalRegistration_data
      //
      resources.ApplyResources(this.lbl_TerminalRegistration_data, "lbl_TerminalRegistration_data");
      this.lbl_TerminalRegistration_data.Name = "lbl_TerminalRegistration_data";
      //
      // lbl_LastAuthenticationTime_Data
      //
      resources.ApplyResources(this.lbl_LastAuthenticationTime_Data, "lbl_LastAuthenticationTime_Data");
      this.lbl_LastAuthenticationTime_Data.Name = "lbl_LastAuthenticationTime_Data";
      //
      // lbl_BrowserYouUse_Data
      //
      resources.ApplyResources(this.lbl_BrowserYouUse_Data, "lbl_BrowserYouUse_Data");
      this.lbl_BrowserYouUse_Data.Name = "lbl_BrowserYouUse_Data";
      //
      // DiagnosticForm
      //
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.lbl_BrowserYouUse_Data);
      this.Controls.Add(this.lbl_LastAuthenticationTime_Data);
      this.Controls.Add(this.lbl_TerminalRegistration_data);
      this.Controls.Add(this.lbl_BrowserYouUse);
      this.Controls.Add(this.lbl_LastAuthenticationTtime);
      this.Controls.Add(this.lbl_TerminalRegistration);
      this.HelpButton = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DiagnosticForm";
      this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.DiagnosticForm_HelpButtonClicked);
      this.Load += new System.EventHandler(this.DiagnosticForm_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Label lbl_TerminalRegistration;
    private System.Windows.Forms.Label lbl_LastAuthenticationTtime;
    private System.Windows.Forms.Label lbl_BrowserYouUse;
    private System.Windows.Forms.Label lbl_TerminalRegistration_data;
    private System.Windows.Forms.Label lbl_LastAuthenticationTime_Data;
    private System.Windows.Forms.Label lbl_BrowserYouUse_Data;
  }
}
