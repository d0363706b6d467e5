/*
 * A modal dialog that asks how many new rows to make and whether they go at the end or are
 * inserted. The constructor seeds numberOfRows and addRowsAtEnd from the designer defaults (1 row,
 * add at end). OK re-reads both from the controls and closes with DialogResult.OK only if the text
 * parses. The caller reads NumberOfRows and AddRowsAtEnd after ShowDialog returns OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace BririTro
{
    public class Replicate : System.Windows.Forms.Form
    {
        private int numberOfRows;
        private bool addRowsAtEnd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox noOfRowstxt;
        private System.Windows.Forms.RadioButton newRowsAtEndRB;
        private System.Windows.Forms.RadioButton insertRowsRB;
        private System.Windows.Forms.Button replicateOk;
        private System.Windows.Forms.Button replicateCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        public Replicate()
        {      
            InitializeComponent();
            // Reads the designer text "1", so the properties hold 1 and true even before OK is
            // pressed.
            numberOfRows = Convert.ToInt32(noOfRowstxt.Text);
            if (newRowsAtEndRB.Checked == true)
            {
                addRowsAtEnd = true;
            }
            else
            {
                addRowsAtEnd = false;
            }
        }
        public int NumberOfRows
        {
            get { return numberOfRows; }
            set { numberOfRows = value; }
        }

        public bool AddRowsAtEnd
        {

            get { return addRowsAtEnd; }
            set { addRowsAtEnd = value; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Replicate));
            this.label1 = new System.Windows.Forms.Label();
            this.noOfRowstxt = new System.Windows.Forms.TextBox();
            this.newRowsAtEndRB = new System.Windows.Forms.RadioButton();
            this.insertRowsRB = new System.Windows.Forms.RadioButton();
            this.replicateOk = new System.Windows.Forms.Button();
            this.replicateCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "New Rows";
            // 
            // noOfRowstxt
            // 
            this.noOfRowstxt.Location = new System.Drawing.Point(93, 13);
            this.noOfRowstxt.Name = "noOfRowstxt";
            this.noOfRowstxt.Size = new System.Drawing.Size(36, 20);
            this.noOfRowstxt.TabIndex = 1;
            this.noOfRowstxt.Text = "1";
            // 
            // newRowsAtEndRB
            // 
            this.newRowsAtEndRB.AutoSize = true;
            this.newRowsAtEndRB.Checked = true;
            this.newRowsAtEndRB.Location = new System.Drawing.Point(16, 48);
            this.newRowsAtEndRB.Name = "newRowsAtEndRB";
            this.newRowsAtEndRB.Size = new System.Drawing.Size(125, 17);
            this.newRowsAtEndRB.TabIndex = 2;
            this.newRowsAtEndRB.TabStop = true;
            this.newRowsAtEndRB.Text = "Add new rows to end";
            this.newRowsAtEndRB.UseVisualStyleBackColor = true;
            // 
            // insertRowsRB
            // 
            this.insertRowsRB.AutoSize = true;
            this.insertRowsRB.Location = new System.Drawing.Point(16, 71);
            this.insertRowsRB.Name = "insertRowsRB";
            this.insertRowsRB.Size = new System.Drawing.Size(99, 17);
            this.insertRowsRB.TabIndex = 3;
            this.insertRowsRB.Text = "Insert new rows";
            this.insertRowsRB.UseVisualStyleBackColor = true;
            // 
            // replicateOk
            // 
            this.replicateOk.Location = new System.Drawing.Point(16, 107);
            this.replicateOk.Name = "replicateOk";
            this.replicateOk.Size = new System.Drawing.Size(65, 23);
            this.replicateOk.TabIndex = 4;
            this.replicateOk.Text = "OK";
            this.replicateOk.UseVisualStyleBackColor = true;
            this.replicateOk.Click += new System.EventHandler(ReplicateOk_Click);
            // 
            // replicateCancel
            // 
            this.replicateCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.replicateCancel.Location = new System.Drawing.Point(93, 107);
            this.replicateCancel.Name = "replicateCancel";
            this.replicateCancel.Size = new System.Drawing.Size(75, 23);
            this.replicateCancel.TabIndex = 5;
            this.replicateCancel.Text = "Cancel";
            this.replicateCancel.UseVisualStyleBackColor = true;
            this.replicateCancel.Click += new System.EventHandler(ReplicateCancel_Click);
            // 
            // Replicate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(196, 143);
            this.Controls.Add(this.replicateCancel);
            this.Controls.Add(this.replicateOk);
            this.Controls.Add(this.insertRowsRB);
            this.Controls.Add(this.newRowsAtEndRB);
            this.Controls.Add(this.noOfRowstxt);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Replicate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Replicate Row";
            this.Load += new System.EventHandler(Replicate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void ReplicateCancel_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is Cancel, so ShowDialog returns Cancel when this button
            // closes the dialog.
            Close();
        }

        private void ReplicateOk_Click(object sender, EventArgs e)
        {
            try
            {
                // int.Parse throws on empty, non-numeric or out-of-range text, and the catch below
                // handles that. A negative number parses and is passed on.
                numberOfRows = int.Parse(noOfRowstxt.Text);
                if (newRowsAtEndRB.Checked == true)
                {
                    addRowsAtEnd = true;
                }
                else
                {
                    addRowsAtEnd = false;
                }
                // Setting DialogResult on a modal form closes it. The catch path leaves it unset,
                // so the dialog stays open for another try.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // NumberOfRows becomes 0 after a failed parse, even if an earlier OK had set it.
                numberOfRows = 0;
                Logger.log.Error("replicateOk_Click exception is : " + ex.Message);
                MessageBox.Show("Value must be a valid integer", "Replicate Row", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        private void Replicate_Load(object sender, EventArgs e)
        {
            // Lets Esc act like the Cancel button.
            this.CancelButton = replicateCancel;
        }
    }
}
