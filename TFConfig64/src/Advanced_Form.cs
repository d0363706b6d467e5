/*
 * Dialog for editing two unsigned monitor port numbers kept under a local-machine registry key
 * whose path comes from the main form. The constructor loads the values into the text boxes, the
 * public result fields and a private baseline. Each activation re-captures the baseline from the
 * text boxes. OK parses the text into the public fields, and Cancel restores the baseline to both
 * fields and boxes. The caller reads the public fields after the dialog closes; nothing in this
 * form writes the registry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TFConfig64 {
    public partial class Advanced_Form : Form {
        /// <summary>
        /// The baseline that OK falls back to on unparsable text and that Cancel restores.
        /// </summary>
        private uint originalMonitorPort;
        private uint originalMonitorHTTPPort;

        /// <summary>
        /// Results for the caller, valid right after construction even if the dialog is never
        /// shown.
        /// </summary>
        public uint newMonitorPort;
        public uint newMonitorHTTPPort;

        private Label labelMonitorPort;
        private Label labelMonitorXMLPort;
        private TextBox textboxMonitorPort;
        private TextBox textboxMonitorHTTPPort;
        private Button buttonOK;
        private Button buttonCancel;

        private System.ComponentModel.Container components;

        public Advanced_Form() {
            InitializeComponent();
            // Must follow InitializeComponent, because ReadRegistry writes into the text boxes
            // created there.
            ReadRegistry();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.labelMonitorPort = new System.Windows.Forms.Label();
            this.labelMonitorXMLPort = new System.Windows.Forms.Label();
            this.textboxMonitorPort = new System.Windows.Forms.TextBox();
            this.textboxMonitorHTTPPort = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelMonitorPort
            // 
            this.labelMonitorPort.AutoSize = true;
            this.labelMonitorPort.Location = new System.Drawing.Point(12, 12);
            this.labelMonitorPort.Name = "labelMonitorPort";
            this.labelMonitorPort.Size = new System.Drawing.Size(88, 13);
            this.labelMonitorPort.TabIndex = 0;
            this.labelMonitorPort.Text = "Monitor TCP Port";
            // 
            // labelMonitorXMLPort
            // 
            this.labelMonitorXMLPort.AutoSize = true;
            this.labelMonitorXMLPort.Location = new System.Drawing.Point(12, 40);
            this.labelMonitorXMLPort.Name = "labelMonitorXMLPort";
            this.labelMonitorXMLPort.Size = new System.Drawing.Size(137, 13);
            this.labelMonitorXMLPort.TabIndex = 1;
            this.labelMonitorXMLPort.Text = "Monitor XML over TCP Port";
            // 
            // textboxMonitorPort
            // 
            this.textboxMonitorPort.Location = new System.Drawing.Point(155, 9);
            this.textboxMonitorPort.Name = "textboxMonitorPort";
            this.textboxMonitorPort.Size = new System.Drawing.Size(60, 20);
            this.textboxMonitorPort.TabIndex = 2;
            // 
            // textboxMonitorHTTPPort
            // 
            this.textboxMonitorHTTPPort.Location = new System.Drawing.Point(155, 39);
            this.textboxMonitorHTTPPort.Name = "textboxMonitorHTTPPort";
            this.textboxMonitorHTTPPort.Size = new System.Drawing.Size(60, 20);
            this.textboxMonitorHTTPPort.TabIndex = 3;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(256, 39);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(337, 39);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // Advanced_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 70);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textboxMonitorHTTPPort);
            this.Controls.Add(this.textboxMonitorPort);
            this.Controls.Add(this.labelMonitorXMLPort);
            this.Controls.Add(this.labelMonitorPort);
            this.Name = "Advanced_Form";
            this.Text = "Advanced Options";
            this.Activated += new System.EventHandler(this.Advanced_Form_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Reads the two ports into the text boxes, the public results and the baseline, so that
        /// the main window keeps them even when this dialog is never shown or activated. 5050 and
        /// 5051 when missing.
        /// </summary>
        private void ReadRegistry() {
            newMonitorPort = 5050;
            newMonitorHTTPPort = 5051;
            try {
                RegistryKey registry_key = Registry.LocalMachine.OpenSubKey(TFConfig_form.REGISTRY_KEY_VALUE);
                if (registry_key != null) {
                    // The boxed value is unboxed as int, so a string value throws
                    // InvalidCastException, which is caught below; a DWORD read back as -1 becomes
                    // 4294967295 through the uint cast.
                    newMonitorPort = (uint)(int)registry_key.GetValue("MonitorPort", 5050);
                    newMonitorHTTPPort = (uint)(int)registry_key.GetValue("MonitorHTTPPort", 5051);
                    registry_key.Close();
                }
            }
            catch (Exception ex) {
                // Failure is only logged, and the form opens with whatever values were set before
                // the exception.
                BririTro.Logger.log.Error("Advanced_Form ReadRegistry exception is : " + ex.Message);
            }
            originalMonitorPort = newMonitorPort;
            originalMonitorHTTPPort = newMonitorHTTPPort;
            textboxMonitorPort.Text = newMonitorPort.ToString();
            textboxMonitorHTTPPort.Text = newMonitorHTTPPort.ToString();
        }

        /// <summary>
        /// Activated fires every time the form regains focus, not only on first show, so the
        /// baseline is re-read from the text boxes each time and edits made before switching away
        /// become the new original values.
        /// </summary>
        private void Advanced_Form_Activated(object sender, EventArgs e) {
            // Capture initial values
            if (false == System.UInt32.TryParse(textboxMonitorPort.Text, out originalMonitorPort)) {
                // Empty, non-numeric, negative or larger-than-4294967295 text falls back to 5050;
                // TryParse accepts any uint, so values above 65535 still pass.
                originalMonitorPort = 5050;
            }
            // Same fallback as the TCP port, with 5051 as the default.
            if (false == System.UInt32.TryParse(textboxMonitorHTTPPort.Text, out originalMonitorHTTPPort)) {
                originalMonitorHTTPPort = 5051;
            }
            // The public results start equal to the baseline, so a caller reading them before OK
            // or Cancel gets the captured values.
            newMonitorPort = originalMonitorPort;
            newMonitorHTTPPort = originalMonitorHTTPPort;
        }

        private void buttonOK_Click(object sender, EventArgs e) {
            // Capture newly-set values
            if (false == System.UInt32.TryParse(textboxMonitorPort.Text, out newMonitorPort)) {
                // Unparsable text keeps the baseline instead of blocking the dialog.
                newMonitorPort = originalMonitorPort;
            }
            // For example, "abc" keeps the baseline, while "70000" is accepted as is.
            if (false == System.UInt32.TryParse(textboxMonitorHTTPPort.Text, out newMonitorHTTPPort)) {
                newMonitorHTTPPort = originalMonitorHTTPPort;
            }
            // No DialogResult is set here, so the public fields are what tell an OK apart from a
            // Cancel.
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            // Reset values
            newMonitorPort = originalMonitorPort;
            newMonitorHTTPPort = originalMonitorHTTPPort;
            // The boxes are reset too, so a later activation captures the baseline rather than the
            // discarded edits.
            textboxMonitorPort.Text = originalMonitorPort.ToString();
            textboxMonitorHTTPPort.Text = originalMonitorHTTPPort.ToString();
            this.Close();
        }
    }
}
