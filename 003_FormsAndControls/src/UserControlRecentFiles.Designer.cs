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
            this.lb10 = new System.Windows.Forms.Label();
            this.lb9 = new System.Windows.Forms.Label();
            this.lb8 = new System.Windows.Forms.Label();
            this.lb7 = new System.Windows.Forms.Label();
            this.lb6 = new System.Windows.Forms.Label();
            this.lb5 = new System.Windows.Forms.Label();
            this.lb4 = new System.Windows.Forms.Label();
            this.lb3 = new System.Windows.Forms.Label();
            this.lb2 = new System.Windows.Forms.Label();
            this.lb1 = new System.Windows.Forms.Label();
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
            // lb10
            // 
            this.lb10.AutoSize = true;
            this.lb10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb10.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lb10.Location = new System.Drawing.Point(4, 198);
            this.lb10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lb10.Name = "lb10";
            this.lb10.Size = new System.Drawing.Size(40, 20);
            this.lb10.TabIndex = 34;
            this.lb10.Text = "label";
            this.lb10.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lb10.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lb9
            // 
            this.lb9.AutoSize = true;
            this.lb9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb9.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb9.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lb9.Location = new System.Drawing.Point(4, 176);
            this.lb9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lb9.Name = "lb9";
            this.lb9.Size = new System.Drawing.Size(40, 20);
            this.lb9.TabIndex = 33;
            this.lb9.Text = "label";
            this.lb9.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lb9.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lb8
            // 
            this.lb8.AutoSize = true;
            this.lb8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb8.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lb8.Location = new System.Drawing.Point(4, 155);
            this.lb8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lb8.Name = "lb8";
            this.lb8.Size = new System.Drawing.Size(40, 20);
            this.lb8.TabIndex = 32;
            this.lb8.Text = "label";
            this.lb8.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lb8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lb7
            // 
            this.lb7.AutoSize = true;
            this.lb7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb7.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lb7.Location = new System.Drawing.Point(4, 133);
            this.lb7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lb7.Name = "lb7";
            this.lb7.Size = new System.Drawing.Size(40, 20);
            this.lb7.TabIndex = 31;
            this.lb7.Text = "label";
            this.lb7.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lb7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lb6
            // 
            this.lb6.AutoSize = true;
            this.lb6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb6.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lb6.Location = new System.Drawing.Point(4, 111);
            this.lb6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lb6.Name = "lb6";
            this.lb6.Size = new System.Drawing.Size(40, 20);
            this.lb6.TabIndex = 30;
            this.lb6.Text = "label";
            this.lb6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lb6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lb5
            // 
            this.lb5.AutoSize = true;
            this.lb5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb5.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lb5.Location = new System.Drawing.Point(4, 90);
            this.lb5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lb5.Name = "lb5";
            this.lb5.Size = new System.Drawing.Size(40, 20);
            this.lb5.TabIndex = 29;
            this.lb5.Text = "label";
            this.lb5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lb5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lb4
            // 
            this.lb4.AutoSize = true;
            this.lb4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb4.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lb4.Location = new System.Drawing.Point(4, 68);
            this.lb4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lb4.Name = "lb4";
            this.lb4.Size = new System.Drawing.Size(40, 20);
            this.lb4.TabIndex = 28;
            this.lb4.Text = "label";
            this.lb4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lb4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lb3
            // 
            this.lb3.AutoSize = true;
            this.lb3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb3.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lb3.Location = new System.Drawing.Point(4, 46);
            this.lb3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lb3.Name = "lb3";
            this.lb3.Size = new System.Drawing.Size(40, 20);
            this.lb3.TabIndex = 27;
            this.lb3.Text = "label";
            this.lb3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lb3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lb2
            // 
            this.lb2.AutoSize = true;
            this.lb2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb2.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lb2.Location = new System.Drawing.Point(4, 24);
            this.lb2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lb2.Name = "lb2";
            this.lb2.Size = new System.Drawing.Size(40, 20);
            this.lb2.TabIndex = 26;
            this.lb2.Text = "label";
            this.lb2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lb2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // lb1
            // 
            this.lb1.AutoSize = true;
            this.lb1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb1.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lb1.Location = new System.Drawing.Point(4, 3);
            this.lb1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lb1.Name = "lb1";
            this.lb1.Size = new System.Drawing.Size(40, 20);
            this.lb1.TabIndex = 25;
            this.lb1.Text = "label";
            this.lb1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.lb1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            // 
            // UserControlRecentFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lb10);
            this.Controls.Add(this.lb9);
            this.Controls.Add(this.lb8);
            this.Controls.Add(this.lb7);
            this.Controls.Add(this.lb6);
            this.Controls.Add(this.lb5);
            this.Controls.Add(this.lb4);
            this.Controls.Add(this.lb3);
            this.Controls.Add(this.lb2);
            this.Controls.Add(this.lb1);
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
        private System.Windows.Forms.Label lb10;
        private System.Windows.Forms.Label lb9;
        private System.Windows.Forms.Label lb8;
        private System.Windows.Forms.Label lb7;
        private System.Windows.Forms.Label lb6;
        private System.Windows.Forms.Label lb5;
        private System.Windows.Forms.Label lb4;
        private System.Windows.Forms.Label lb3;
        private System.Windows.Forms.Label lb2;
        private System.Windows.Forms.Label lb1;
    }
}
