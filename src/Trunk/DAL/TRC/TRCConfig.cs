/*
 * Implements a modal settings dialog for nine numeric parameters kept in
 * XML\TemperatureRiseSlope.xml under the application's startup folder. On load, TRCConfig_Load
 * reads the file into a DataSet and copies each ParamValue from the table named row, matched by
 * ParamName, into a text box, using 0 or 5 when a name is missing. On save, btnSave_Click parses
 * all nine boxes in a fixed order, re-reads the file, overwrites the matching ParamValue cells and
 * writes the DataSet back before closing with OK. The path and parameter names are written out
 * literally in both handlers, so they must change together.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Common;

namespace Common
{
    public class TRCConfig : Form
    {
        private Button btnCancel;
        private Button btnSave;
        private Label label1;
        private TextBox txtRotatingSpeed01;
        private Label label2;
        private TextBox txtTemperatureRiseTime01;
        private Label label3;
        private TextBox txtRotatingSpeed02;
        private Label label4;
        private TextBox txtTemperatureRiseTime02;
        private Label label5;
        private TextBox txtIntervals;
        private Label label6;
        private TextBox txtConversionFactor;
        private Label label7;
        private TextBox txtOutputGain;
        private Label label8;
        private TextBox txtInSampleNum;
        private Label label9;
        private TextBox txtOutSampleNum;
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent builds the controls and hooks up the Load and Click handlers.
        /// Construction only lays out the form; the values appear when Load fires.
        /// </summary>
        public TRCConfig()
        {
            InitializeComponent();
        }

        #region 保存修改
        /// <summary>
        /// Saves only when every field parses. Otherwise it stops at the first bad field, shows its
        /// message, focuses that box and selects its text so the user can retype at once, and
        /// nothing is written.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // These starting values never reach the file: each TryParse overwrites its out
                // variable (with 0 on failure), and any failed parse returns before saving.
                decimal rotatingSpeed1 = 0;
                decimal rotatingSpeed2 = 0;
                decimal riseTime1 = 0;
                decimal riseTime2 = 0;
                decimal samplingInterval = 0;
                int inSamplingNum = 5;
                int outSamplingNum = 5;
                decimal OutputGain = 0;
                decimal ConversionFactor = 0;

                #region 数据校验

                // The checks form one else-if chain whose order differs from the tab order, so
                // with several bad fields the first one in this order is reported.
                // decimal.TryParse uses the current culture, so the accepted decimal separator
                // follows the machine's settings.
                if (!decimal.TryParse(txtRotatingSpeed01.Text.Trim(), out rotatingSpeed1))
                {
                    MessageBox.Show("密炼机转速1，数据格式错误！");
                    txtRotatingSpeed01.Focus();
                    txtRotatingSpeed01.SelectAll();
                    return;
                }
                else if (!decimal.TryParse(txtRotatingSpeed02.Text.Trim(), out rotatingSpeed2))
                {
                    MessageBox.Show("密炼机转速2，数据格式错误！");
                    txtRotatingSpeed02.Focus();
                    txtRotatingSpeed02.SelectAll();
                    return;
                }
                else if (!decimal.TryParse(txtTemperatureRiseTime01.Text.Trim(), out riseTime1))
                {
                    MessageBox.Show("转速1温升时间，数据格式错误！");
                    txtTemperatureRiseTime01.Focus();
                    txtTemperatureRiseTime01.SelectAll();
                    return;
                }
                else if (!decimal.TryParse(txtTemperatureRiseTime02.Text.Trim(), out riseTime2))
                {
                    MessageBox.Show("转速2温升时间，数据格式错误！");
                    txtTemperatureRiseTime02.Focus();
                    txtTemperatureRiseTime02.SelectAll();
                    return;
                }
                else if (!decimal.TryParse(txtIntervals.Text.Trim(), out samplingInterval))
                {
                    MessageBox.Show("取样间隔时间，数据格式错误！");
                    txtIntervals.Focus();
                    txtIntervals.SelectAll();
                    return;
                }
                else if (!int.TryParse(txtInSampleNum.Text.Trim(), out inSamplingNum) || inSamplingNum < 1)
                {
                    MessageBox.Show("输入取样个数，数据格式错误！");
                    txtInSampleNum.Focus();
                    txtInSampleNum.SelectAll();
                    return;
                }
                else if (!int.TryParse(txtOutSampleNum.Text.Trim(), out outSamplingNum) || outSamplingNum < 1)
                {
                    MessageBox.Show("输出取样个数，数据格式错误！");
                    txtOutSampleNum.Focus();
                    txtOutSampleNum.SelectAll();
                    return;
                }
                else if (!decimal.TryParse(txtConversionFactor.Text.Trim(), out ConversionFactor))
                {
                    MessageBox.Show("转换系数，数据格式错误！");
                    txtConversionFactor.Focus();
                    txtConversionFactor.SelectAll();
                    return;
                }
                else if (!decimal.TryParse(txtOutputGain.Text.Trim(), out OutputGain))
                {
                    MessageBox.Show("输出增益，数据格式错误！");
                    txtOutputGain.Focus();
                    txtOutputGain.SelectAll();
                    return;
                }
                #endregion

                // The file is read again rather than reusing what Load saw, so rows and columns
                // not edited here are carried through to the rewritten file.
                DataSet ds = new DataSet();
                string filePath = Application.StartupPath + "\\XML\\TemperatureRiseSlope.xml";
                if (File.Exists(filePath))
                {
                    ds.ReadXml(filePath);
                }
                // If the file is absent or the row table is empty, nothing is written and
                // DialogResult stays unset, so the dialog remains open without any message.
                if (ds.Tables.Count > 0 && ds.Tables.Contains("row")
                    && ds.Tables["row"].Rows.Count > 0)
                {
                    // Select returns every row whose ParamName matches, but only the first is
                    // updated. A parameter with no row is skipped rather than added, so its row
                    // must already exist in the file.
                    DataRow[] rows = ds.Tables["row"].Select("ParamName='RotatingSpeed1'");
                    if (rows.Length > 0)
                        rows[0]["ParamValue"] = rotatingSpeed1;

                    rows = ds.Tables["row"].Select("ParamName='RotatingSpeed2'");
                    if (rows.Length > 0)
                        rows[0]["ParamValue"] = rotatingSpeed2;

                    rows = ds.Tables["row"].Select("ParamName='RiseTime1'");
                    if (rows.Length > 0)
                        rows[0]["ParamValue"] = riseTime1;

                    rows = ds.Tables["row"].Select("ParamName='RiseTime2'");
                    if (rows.Length > 0)
                        rows[0]["ParamValue"] = riseTime2;

                    rows = ds.Tables["row"].Select("ParamName='SamplingInterval'");
                    if (rows.Length > 0)
                        rows[0]["ParamValue"] = samplingInterval;

                    rows = ds.Tables["row"].Select("ParamName='InSamplingNum'");
                    if (rows.Length > 0)
                        rows[0]["ParamValue"] = inSamplingNum;

                    rows = ds.Tables["row"].Select("ParamName='OutSamplingNum'");
                    if (rows.Length > 0)
                        rows[0]["ParamValue"] = outSamplingNum;

                    rows = ds.Tables["row"].Select("ParamName='OutputGain'");
                    if (rows.Length > 0)
                        rows[0]["ParamValue"] = OutputGain;

                    rows = ds.Tables["row"].Select("ParamName='ConversionFactor'");
                    if (rows.Length > 0)
                        rows[0]["ParamValue"] = ConversionFactor;

                    ds.WriteXml(filePath);

                    // Setting DialogResult on a modally shown form closes it. btnSave has no
                    // DialogResult of its own, so this line is the only way Save closes the
                    // dialog.
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                // Any read, write or conversion exception is shown as its message and leaves the
                // dialog open.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// A missing file does not stop this method. The empty DataSet then fails the row check
        /// below, so the user sees the not-found message followed by the missing-data message, and
        /// the boxes keep their empty text.
        /// </summary>
        private void TRCConfig_Load(object sender, EventArgs e)
        {
            try
            {
                DataSet ds = new DataSet();
                string filePath = Application.StartupPath + "\\XML\\TemperatureRiseSlope.xml";
                if (File.Exists(filePath))
                {
                    ds.ReadXml(filePath);
                }
                else
                {
                    MessageBox.Show(filePath + "文件不存在");
                }

                if (ds.Tables.Count > 0 && ds.Tables.Contains("row")
                    && ds.Tables["row"].Rows.Count > 0)
                {
                    DataRow[] rows = ds.Tables["row"].Select("ParamName='RotatingSpeed1'");
                    // Each parameter falls back to "0" when its row is missing. Otherwise the box
                    // shows the stored value as text.
                    txtRotatingSpeed01.Text = rows.Length > 0 ? rows[0]["ParamValue"].ToString() : "0";

                    rows = ds.Tables["row"].Select("ParamName='RotatingSpeed2'");
                    txtRotatingSpeed02.Text = rows.Length > 0 ? rows[0]["ParamValue"].ToString() : "0";

                    rows = ds.Tables["row"].Select("ParamName='RiseTime1'");
                    txtTemperatureRiseTime01.Text = rows.Length > 0 ? rows[0]["ParamValue"].ToString() : "0";

                    rows = ds.Tables["row"].Select("ParamName='RiseTime2'");
                    txtTemperatureRiseTime02.Text = rows.Length > 0 ? rows[0]["ParamValue"].ToString() : "0";

                    rows = ds.Tables["row"].Select("ParamName='SamplingInterval'");
                    txtIntervals.Text = rows.Length > 0 ? rows[0]["ParamValue"].ToString() : "0";

                    rows = ds.Tables["row"].Select("ParamName='InSamplingNum'");
                    // The two sample counts fall back to "5" instead, which also passes the
                    // at-least-1 check in btnSave_Click.
                    txtInSampleNum.Text = rows.Length > 0 ? rows[0]["ParamValue"].ToString() : "5";

                    rows = ds.Tables["row"].Select("ParamName='OutSamplingNum'");
                    txtOutSampleNum.Text = rows.Length > 0 ? rows[0]["ParamValue"].ToString() : "5";

                    rows = ds.Tables["row"].Select("ParamName='OutputGain'");
                    txtOutputGain.Text = rows.Length > 0 ? rows[0]["ParamValue"].ToString() : "0";

                    rows = ds.Tables["row"].Select("ParamName='ConversionFactor'");
                    txtConversionFactor.Text = rows.Length > 0 ? rows[0]["ParamValue"].ToString() : "0";
                }
                else
                {
                    MessageBox.Show(filePath + "文件缺少数据");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Releases the component container when disposing managed resources, then lets Form
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and wires the events. btnCancel carries DialogResult.Cancel and is
        /// the form's CancelButton, so both clicking it and pressing Esc close the dialog with
        /// Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new Button();
            this.btnSave = new Button();
            this.label1 = new Label();
            this.txtRotatingSpeed01 = new TextBox();
            this.label2 = new Label();
            this.txtTemperatureRiseTime01 = new TextBox();
            this.label3 = new Label();
            this.txtRotatingSpeed02 = new TextBox();
            this.label4 = new Label();
            this.txtTemperatureRiseTime02 = new TextBox();
            this.label5 = new Label();
            this.txtIntervals = new TextBox();
            this.label6 = new Label();
            this.txtConversionFactor = new TextBox();
            this.label7 = new Label();
            this.txtOutputGain = new TextBox();
            this.label8 = new Label();
            this.txtInSampleNum = new TextBox();
            this.label9 = new Label();
            this.txtOutSampleNum = new TextBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(349, 261);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "关闭(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(268, 261);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 9;
            this.btnSave.TabStop = false;
            this.btnSave.Text = "保存(&S)";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(21, 31);
            this.label1.Name = "label1";
            this.label1.Size = new Size(83, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "密炼机转速1：";
            // 
            // txtRotatingSpeed01
            // 
            this.txtRotatingSpeed01.Location = new Point(110, 27);
            this.txtRotatingSpeed01.Name = "txtRotatingSpeed01";
            this.txtRotatingSpeed01.Size = new Size(100, 21);
            this.txtRotatingSpeed01.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(227, 31);
            this.label2.Name = "label2";
            this.label2.Size = new Size(95, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "转速1温升时间：";
            // 
            // txtTemperatureRiseTime01
            // 
            this.txtTemperatureRiseTime01.Location = new Point(324, 27);
            this.txtTemperatureRiseTime01.Name = "txtTemperatureRiseTime01";
            this.txtTemperatureRiseTime01.Size = new Size(100, 21);
            this.txtTemperatureRiseTime01.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(21, 86);
            this.label3.Name = "label3";
            this.label3.Size = new Size(83, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "密炼机转速2：";
            // 
            // txtRotatingSpeed02
            // 
            this.txtRotatingSpeed02.Location = new Point(110, 82);
            this.txtRotatingSpeed02.Name = "txtRotatingSpeed02";
            this.txtRotatingSpeed02.Size = new Size(100, 21);
            this.txtRotatingSpeed02.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(227, 86);
            this.label4.Name = "label4";
            this.label4.Size = new Size(95, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "转速2温升时间：";
            // 
            // txtTemperatureRiseTime02
            // 
            this.txtTemperatureRiseTime02.Location = new Point(324, 82);
            this.txtTemperatureRiseTime02.Name = "txtTemperatureRiseTime02";
            this.txtTemperatureRiseTime02.Size = new Size(100, 21);
            this.txtTemperatureRiseTime02.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(15, 141);
            this.label5.Name = "label5";
            this.label5.Size = new Size(89, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "取样间隔时间：";
            // 
            // txtIntervals
            // 
            this.txtIntervals.Location = new Point(110, 137);
            this.txtIntervals.Name = "txtIntervals";
            this.txtIntervals.Size = new Size(100, 21);
            this.txtIntervals.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(257, 199);
            this.label6.Name = "label6";
            this.label6.Size = new Size(65, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "转换系数：";
            // 
            // txtConversionFactor
            // 
            this.txtConversionFactor.Location = new Point(328, 195);
            this.txtConversionFactor.Name = "txtConversionFactor";
            this.txtConversionFactor.Size = new Size(100, 21);
            this.txtConversionFactor.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(39, 243);
            this.label7.Name = "label7";
            this.label7.Size = new Size(65, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "输出增益：";
            // 
            // txtOutputGain
            // 
            this.txtOutputGain.Location = new Point(106, 239);
            this.txtOutputGain.Name = "txtOutputGain";
            this.txtOutputGain.Size = new Size(100, 21);
            this.txtOutputGain.TabIndex = 8;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(233, 141);
            this.label8.Name = "label8";
            this.label8.Size = new Size(89, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "输入取样个数：";
            // 
            // txtInSampleNum
            // 
            this.txtInSampleNum.Location = new Point(324, 137);
            this.txtInSampleNum.Name = "txtInSampleNum";
            this.txtInSampleNum.Size = new Size(100, 21);
            this.txtInSampleNum.TabIndex = 6;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(19, 199);
            this.label9.Name = "label9";
            this.label9.Size = new Size(89, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "输出取样个数：";
            // 
            // txtOutSampleNum
            // 
            this.txtOutSampleNum.Location = new Point(110, 195);
            this.txtOutSampleNum.Name = "txtOutSampleNum";
            this.txtOutSampleNum.Size = new Size(100, 21);
            this.txtOutSampleNum.TabIndex = 6;
            // 
            // TRCConfig
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(470, 307);
            this.Controls.Add(this.txtOutSampleNum);
            this.Controls.Add(this.txtInSampleNum);
            this.Controls.Add(this.txtOutputGain);
            this.Controls.Add(this.txtConversionFactor);
            this.Controls.Add(this.txtIntervals);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtRotatingSpeed02);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtTemperatureRiseTime02);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtTemperatureRiseTime01);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtRotatingSpeed01);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "TRCConfig";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "TRCConfig";
            this.Load += new EventHandler(this.TRCConfig_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
