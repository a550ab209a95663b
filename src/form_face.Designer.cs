namespace FO4Ripper
{
	partial class form_face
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(form_face));
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.inputBox = new System.Windows.Forms.TextBox();
			this.outputBox = new System.Windows.Forms.TextBox();
			this.button4 = new System.Windows.Forms.Button();
			this.browseInput = new System.Windows.Forms.Button();
			this.browseOutput = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.inputID = new System.Windows.Forms.ComboBox();
			this.outputID = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "FO4 Files|*.fos;*.esp;*.esm";
			// 
			// inputBox
			// 
			this.inputBox.AllowDrop = true;
			this.inputBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.inputBox.Location = new System.Drawing.Point(12, 12);
			this.inputBox.Name = "inputBox";
			this.inputBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.inputBox.Size = new System.Drawing.Size(324, 20);
			this.inputBox.TabIndex = 1;
			this.inputBox.Text = "Source Save or Plugin";
			this.inputBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBox1_DragDrop);
			this.inputBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBox1_DragEnter);
			// 
			// outputBox
			// 
			this.outputBox.AllowDrop = true;
			this.outputBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.outputBox.Location = new System.Drawing.Point(12, 67);
			this.outputBox.Name = "outputBox";
			this.outputBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.outputBox.Size = new System.Drawing.Size(324, 20);
			this.outputBox.TabIndex = 3;
			this.outputBox.Text = "Target Save or Plugin";
			this.outputBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBox2_DragDrop);
			this.outputBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBox2_DragEnter);
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(179, 93);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(140, 23);
			this.button4.TabIndex = 5;
			this.button4.Text = "Transfer Face";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// browseInput
			// 
			this.browseInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.browseInput.Location = new System.Drawing.Point(342, 9);
			this.browseInput.Name = "browseInput";
			this.browseInput.Size = new System.Drawing.Size(80, 23);
			this.browseInput.TabIndex = 8;
			this.browseInput.Text = "Browse";
			this.browseInput.UseVisualStyleBackColor = true;
			this.browseInput.Click += new System.EventHandler(this.button5_Click);
			// 
			// browseOutput
			// 
			this.browseOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.browseOutput.Location = new System.Drawing.Point(342, 67);
			this.browseOutput.Name = "browseOutput";
			this.browseOutput.Size = new System.Drawing.Size(80, 23);
			this.browseOutput.TabIndex = 9;
			this.browseOutput.Text = "Browse";
			this.browseOutput.UseVisualStyleBackColor = true;
			this.browseOutput.Click += new System.EventHandler(this.button1_Click_1);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(179, 38);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(140, 23);
			this.button2.TabIndex = 10;
			this.button2.Text = "Reset Face";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// inputID
			// 
			this.inputID.FormattingEnabled = true;
			this.inputID.Location = new System.Drawing.Point(12, 38);
			this.inputID.Name = "inputID";
			this.inputID.Size = new System.Drawing.Size(161, 21);
			this.inputID.TabIndex = 11;
			// 
			// outputID
			// 
			this.outputID.FormattingEnabled = true;
			this.outputID.Location = new System.Drawing.Point(12, 93);
			this.outputID.Name = "outputID";
			this.outputID.Size = new System.Drawing.Size(161, 21);
			this.outputID.TabIndex = 12;
			// 
			// form_face
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(434, 126);
			this.Controls.Add(this.outputID);
			this.Controls.Add(this.inputID);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.browseOutput);
			this.Controls.Add(this.browseInput);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.outputBox);
			this.Controls.Add(this.inputBox);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(450, 165);
			this.Name = "Form1";
			this.Text = "FO4 Face Ripper";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.TextBox inputBox;
		private System.Windows.Forms.TextBox outputBox;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button browseInput;
		private System.Windows.Forms.Button browseOutput;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.ComboBox inputID;
		private System.Windows.Forms.ComboBox outputID;
	}
}
