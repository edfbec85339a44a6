/*
 * A WinForms user control holding a single TEST button at its top-left corner; InitializeComponent
 * builds and lays out the button, and Dispose releases the components container.
 */
using System;
using System.Windows.Forms;

namespace Jalrator
{
    internal class TestUserControl : UserControl
    {
        private Button testButton;
        private System.ComponentModel.IContainer components = null;

        public TestUserControl()
        {
            InitializeComponent();
        }

        private void testButton_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this branch only matters if
            // something else fills it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.testButton = new Button();
            this.SuspendLayout();
            // 
            // testButton
            // 
            this.testButton.Location = new System.Drawing.Point(3, 3);
            this.testButton.Name = "testButton";
            this.testButton.Size = new System.Drawing.Size(75, 23);
            this.testButton.TabIndex = 0;
            this.testButton.Text = "TEST";
            this.testButton.UseVisualStyleBackColor = true;
            this.testButton.Click += new System.EventHandler(this.testButton_Click);
            // 
            // TestUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.testButton);
            this.Name = "TestUserControl";
            this.Size = new System.Drawing.Size(188, 363);
            this.ResumeLayout(false);
        }
    }
}
