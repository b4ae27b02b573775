namespace FormsAndControls
{
    partial class UserControlRecentFiles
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lbxRecentFiles = new System.Windows.Forms.ListBox();
            this.lBlIndex_9 = new System.Windows.Forms.Label();
            this.lBlIndex_8 = new System.Windows.Forms.Label();
            this.lBlIndex_7 = new System.Windows.Forms.Label();
            this.lBlIndex_6 = new System.Windows.Forms.Label();
            this.lBlIndex_5 = new System.Windows.Forms.Label();
            this.lBlIndex_4 = new System.Windows.Forms.Label();
            this.lBlIndex_3 = new System.Windows.Forms.Label();
            this.lBlIndex_2 = new System.Windows.Forms.Label();
            this.lBlIndex_1 = new System.Windows.Forms.Label();
            this.lBlIndex_0 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbxRecentFiles
            // 
            this.lbxRecentFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbxRecentFiles.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbxRecentFiles.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbxRecentFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbxRecentFiles.FormattingEnabled = true;
            this.lbxRecentFiles.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbxRecentFiles.ItemHeight = 20;
            this.lbxRecentFiles.Items.AddRange(new object[] {
            "Item 1",
            "Item 2",
            "Item 3"});
            this.lbxRecentFiles.Location = new System.Drawing.Point(228, 3);
            this.lbxRecentFiles.Name = "lbxRecentFiles";
            this.lbxRecentFiles.Size = new System.Drawing.Size(91, 200);
            this.lbxRecentFiles.TabIndex = 0;
            this.lbxRecentFiles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            // 
            // lBlIndex_9
            // 
            this.lBlIndex_9.AutoSize = true;
            this.lBlIndex_9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lBlIndex_9.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lBlIndex_9.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lBlIndex_9.Location = new System.Drawing.Point(4, 198);
            this.lBlIndex_9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lBlIndex_9.Name = "lb10";
            this.lBlIndex_9.Size = new System.Drawing.Size(40, 20);
            this.lBlIndex_9.TabIndex = 34;
            this.lBlIndex_9.Text = "label";
            this.lBlIndex_9.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lBlIndex_9.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lBlIndex_8
            // 
            this.lBlIndex_8.AutoSize = true;
            this.lBlIndex_8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lBlIndex_8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lBlIndex_8.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lBlIndex_8.Location = new System.Drawing.Point(4, 176);
            this.lBlIndex_8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lBlIndex_8.Name = "lb9";
            this.lBlIndex_8.Size = new System.Drawing.Size(40, 20);
            this.lBlIndex_8.TabIndex = 33;
            this.lBlIndex_8.Text = "label";
            this.lBlIndex_8.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lBlIndex_8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lBlIndex_7
            // 
            this.lBlIndex_7.AutoSize = true;
            this.lBlIndex_7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lBlIndex_7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lBlIndex_7.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lBlIndex_7.Location = new System.Drawing.Point(4, 155);
            this.lBlIndex_7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lBlIndex_7.Name = "lb8";
            this.lBlIndex_7.Size = new System.Drawing.Size(40, 20);
            this.lBlIndex_7.TabIndex = 32;
            this.lBlIndex_7.Text = "label";
            this.lBlIndex_7.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lBlIndex_7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lBlIndex_6
            // 
            this.lBlIndex_6.AutoSize = true;
            this.lBlIndex_6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lBlIndex_6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lBlIndex_6.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lBlIndex_6.Location = new System.Drawing.Point(4, 133);
            this.lBlIndex_6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lBlIndex_6.Name = "lb7";
            this.lBlIndex_6.Size = new System.Drawing.Size(40, 20);
            this.lBlIndex_6.TabIndex = 31;
            this.lBlIndex_6.Text = "label";
            this.lBlIndex_6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lBlIndex_6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lBlIndex_5
            // 
            this.lBlIndex_5.AutoSize = true;
            this.lBlIndex_5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lBlIndex_5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lBlIndex_5.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lBlIndex_5.Location = new System.Drawing.Point(4, 111);
            this.lBlIndex_5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lBlIndex_5.Name = "lb6";
            this.lBlIndex_5.Size = new System.Drawing.Size(40, 20);
            this.lBlIndex_5.TabIndex = 30;
            this.lBlIndex_5.Text = "label";
            this.lBlIndex_5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lBlIndex_5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lBlIndex_4
            // 
            this.lBlIndex_4.AutoSize = true;
            this.lBlIndex_4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lBlIndex_4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lBlIndex_4.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lBlIndex_4.Location = new System.Drawing.Point(4, 90);
            this.lBlIndex_4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lBlIndex_4.Name = "lb5";
            this.lBlIndex_4.Size = new System.Drawing.Size(40, 20);
            this.lBlIndex_4.TabIndex = 29;
            this.lBlIndex_4.Text = "label";
            this.lBlIndex_4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lBlIndex_4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lBlIndex_3
            // 
            this.lBlIndex_3.AutoSize = true;
            this.lBlIndex_3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lBlIndex_3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lBlIndex_3.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lBlIndex_3.Location = new System.Drawing.Point(4, 68);
            this.lBlIndex_3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lBlIndex_3.Name = "lb4";
            this.lBlIndex_3.Size = new System.Drawing.Size(40, 20);
            this.lBlIndex_3.TabIndex = 28;
            this.lBlIndex_3.Text = "label";
            this.lBlIndex_3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lBlIndex_3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lBlIndex_2
            // 
            this.lBlIndex_2.AutoSize = true;
            this.lBlIndex_2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lBlIndex_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lBlIndex_2.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lBlIndex_2.Location = new System.Drawing.Point(4, 46);
            this.lBlIndex_2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lBlIndex_2.Name = "lb3";
            this.lBlIndex_2.Size = new System.Drawing.Size(40, 20);
            this.lBlIndex_2.TabIndex = 27;
            this.lBlIndex_2.Text = "label";
            this.lBlIndex_2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lBlIndex_2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lBlIndex_1
            // 
            this.lBlIndex_1.AutoSize = true;
            this.lBlIndex_1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lBlIndex_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lBlIndex_1.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lBlIndex_1.Location = new System.Drawing.Point(4, 24);
            this.lBlIndex_1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lBlIndex_1.Name = "lb2";
            this.lBlIndex_1.Size = new System.Drawing.Size(40, 20);
            this.lBlIndex_1.TabIndex = 26;
            this.lBlIndex_1.Text = "label";
            this.lBlIndex_1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lBlIndex_1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lBlIndex_0
            // 
            this.lBlIndex_0.AutoSize = true;
            this.lBlIndex_0.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lBlIndex_0.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lBlIndex_0.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lBlIndex_0.Location = new System.Drawing.Point(4, 3);
            this.lBlIndex_0.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lBlIndex_0.Name = "lb1";
            this.lBlIndex_0.Size = new System.Drawing.Size(40, 20);
            this.lBlIndex_0.TabIndex = 25;
            this.lBlIndex_0.Text = "label";
            this.lBlIndex_0.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lBlIndex_0.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // UserControlRecentFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lBlIndex_9);
            this.Controls.Add(this.lBlIndex_8);
            this.Controls.Add(this.lBlIndex_7);
            this.Controls.Add(this.lBlIndex_6);
            this.Controls.Add(this.lBlIndex_5);
            this.Controls.Add(this.lBlIndex_4);
            this.Controls.Add(this.lBlIndex_3);
            this.Controls.Add(this.lBlIndex_2);
            this.Controls.Add(this.lBlIndex_1);
            this.Controls.Add(this.lBlIndex_0);
            this.Controls.Add(this.lbxRecentFiles);
            this.Name = "UserControlRecentFiles";
            this.Size = new System.Drawing.Size(322, 228);
            this.Load += new System.EventHandler(this.UserControl1_OnLoad);
            this.MouseLeave += new System.EventHandler(this.UserControl1_MouseLeave);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox lbxRecentFiles;
        private System.Windows.Forms.Label lBlIndex_9;
        private System.Windows.Forms.Label lBlIndex_8;
        private System.Windows.Forms.Label lBlIndex_7;
        private System.Windows.Forms.Label lBlIndex_6;
        private System.Windows.Forms.Label lBlIndex_5;
        private System.Windows.Forms.Label lBlIndex_4;
        private System.Windows.Forms.Label lBlIndex_3;
        private System.Windows.Forms.Label lBlIndex_2;
        private System.Windows.Forms.Label lBlIndex_1;
        private System.Windows.Forms.Label lBlIndex_0;
    }
}
