namespace QsmClientLibrary.Forms
{
    partial class InitForm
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.description = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.serverLabel = new System.Windows.Forms.Label();
            this.serverText = new System.Windows.Forms.TextBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.cidLabel = new System.Windows.Forms.Label();
            this.cidText = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.accountLabel = new System.Windows.Forms.Label();
            this.accountText = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.passwordText = new System.Windows.Forms.TextBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panel6);
            this.flowLayoutPanel1.Controls.Add(this.panel3);
            this.flowLayoutPanel1.Controls.Add(this.panel4);
            this.flowLayoutPanel1.Controls.Add(this.panel5);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(5);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(412, 249);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.description);
            this.panel2.Location = new System.Drawing.Point(8, 8);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(7, 13);
            this.panel2.TabIndex = 2;
            // 
            // description
            // 
            this.description.AutoSize = true;
            this.description.Location = new System.Drawing.Point(4, 1);
            this.description.Name = "description";
            this.description.Size = new System.Drawing.Size(0, 12);
            this.description.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.serverLabel);
            this.panel1.Controls.Add(this.serverText);
            this.panel1.Location = new System.Drawing.Point(8, 27);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(398, 34);
            this.panel1.TabIndex = 1;
            // 
            // serverLabel
            // 
            this.serverLabel.AutoSize = true;
            this.serverLabel.Location = new System.Drawing.Point(3, 11);
            this.serverLabel.Name = "serverLabel";
            this.serverLabel.Size = new System.Drawing.Size(41, 12);
            this.serverLabel.TabIndex = 0;
            this.serverLabel.Text = "接続先";
            // 
            // serverText
            // 
            this.serverText.Location = new System.Drawing.Point(74, 8);
            this.serverText.Name = "serverText";
            this.serverText.Size = new System.Drawing.Size(315, 19);
            this.serverText.TabIndex = 4;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.cidLabel);
            this.panel6.Controls.Add(this.cidText);
            this.panel6.Location = new System.Drawing.Point(8, 67);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(398, 34);
            this.panel6.TabIndex = 5;
            // 
            // cidLabel
            // 
            this.cidLabel.AutoSize = true;
            this.cidLabel.Location = new System.Drawing.Point(3, 11);
            this.cidLabel.Name = "cidLabel";
            this.cidLabel.Size = new System.Drawing.Size(66, 12);
            this.cidLabel.TabIndex = 0;
            this.cidLabel.Text = "お客様コード";
            // 
            // cidText
            // 
            this.cidText.Location = new System.Drawing.Point(74, 8);
            this.cidText.Name = "cidText";
            this.cidText.Size = new System.Drawing.Size(315, 19);
            this.cidText.TabIndex = 4;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.accountLabel);
            this.panel3.Controls.Add(this.accountText);
            this.panel3.Location = new System.Drawing.Point(8, 107);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(398, 34);
            this.panel3.TabIndex = 5;
            // 
            // accountLabel
            // 
            this.accountLabel.AutoSize = true;
            this.accountLabel.Location = new System.Drawing.Point(3, 11);
            this.accountLabel.Name = "accountLabel";
            this.accountLabel.Size = new System.Drawing.Size(49, 12);
            this.accountLabel.TabIndex = 0;
            this.accountLabel.Text = "アカウント";
            // 
            // accountText
            // 
            this.accountText.Location = new System.Drawing.Point(74, 8);
            this.accountText.Name = "accountText";
            this.accountText.Size = new System.Drawing.Size(315, 19);
            this.accountText.TabIndex = 4;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.passwordLabel);
            this.panel4.Controls.Add(this.passwordText);
            this.panel4.Location = new System.Drawing.Point(8, 147);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(398, 34);
            this.panel4.TabIndex = 6;
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(3, 11);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(52, 12);
            this.passwordLabel.TabIndex = 0;
            this.passwordLabel.Text = "パスワード";
            // 
            // passwordText
            // 
            this.passwordText.Location = new System.Drawing.Point(74, 8);
            this.passwordText.Name = "passwordText";
            this.passwordText.PasswordChar = '*';
            this.passwordText.Size = new System.Drawing.Size(315, 19);
            this.passwordText.TabIndex = 4;
            this.passwordText.UseSystemPasswordChar = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.buttonOK);
            this.panel5.Location = new System.Drawing.Point(8, 187);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(398, 52);
            this.panel5.TabIndex = 8;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(163, 15);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // InitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(412, 249);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "InitForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "初回端末登録";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        public System.Windows.Forms.Label description;
        public System.Windows.Forms.Label serverLabel;
        public System.Windows.Forms.TextBox serverText;
        public System.Windows.Forms.Label accountLabel;
        public System.Windows.Forms.TextBox accountText;
        public System.Windows.Forms.Label passwordLabel;
        public System.Windows.Forms.TextBox passwordText;
        public System.Windows.Forms.Button buttonOK;
        public System.Windows.Forms.Label cidLabel;
        public System.Windows.Forms.TextBox cidText;
    }
}
