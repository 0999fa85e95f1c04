/*
 * Edits ten launcher slots and an on/off flag held in the shared settings object. Load fills a
 * four-column grid (number, name, short name, executable), reading each slot's three string
 * properties by name through reflection. The browse button writes a chosen file into the current
 * row's executable cell. OK commits any open cell edit, reloads the settings, copies the flag and
 * all ten rows back through the same property names, saves, and closes with OK. Cancel closes
 * through CancelButton without saving.
 */
using System;
using System.Windows.Forms;

namespace DocCreate
{
    /// <summary>
    /// ランチャー設定（利用アプリ1～10 の名称・略称・実行ファイル）
    /// </summary>
    public partial class Form31 : Form
    {
        /// <summary>
        /// Shared by Load and OK; ReLoad is called in both, so the object holds no state between
        /// opening and saving.
        /// </summary>
        private SetDoc sd = new SetDoc();

        public Form31()
        {
            InitializeComponent();
        }

        private void Form31_Load(object sender, EventArgs e)
        {
            sd.ReLoad();
            checkBox1.Checked = sd.appSettings.ApliFlg;
            for (int i = 1; i <= 10; i++)
            {
                // Row i-1 holds slot i, so for i = 3 the cells show properties Apli3Name,
                // Apli3Ryaku and Apli3.
                dataGridView1.Rows.Add(i.ToString(), GetApli("Apli" + i + "Name"), GetApli("Apli" + i + "Ryaku"), GetApli("Apli" + i));
            }
        }

        /// <summary>
        /// OK（保存して閉じる）
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Without EndEdit, text still being typed in a cell would not yet be in its Value and
            // would not be saved.
            dataGridView1.EndEdit();

            //他の画面の設定を上書きしないように読み直してから保存する
            sd.ReLoad();
            sd.appSettings.ApliFlg = checkBox1.Checked;
            for (int i = 1; i <= 10; i++)
            {
                // Index i-1 matches slot i only because Load added the rows in order and the grid
                // lets users neither add nor delete rows.
                DataGridViewRow row = dataGridView1.Rows[i - 1];
                SetApli("Apli" + i + "Name", row.Cells[1].Value);
                SetApli("Apli" + i + "Ryaku", row.Cells[2].Value);
                SetApli("Apli" + i, row.Cells[3].Value);
            }
            sd.Save();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 選択行の実行ファイルを選ぶ
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (dataGridView1.CurrentRow == null)
            {
                return;
            }
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "実行ファイル(*.exe)|*.exe|すべてのファイル(*.*)|*.*";
            // Convert.ToString turns an empty (null) cell into "", so the dialog opens with no
            // file name.
            ofd.FileName = Convert.ToString(dataGridView1.CurrentRow.Cells[3].Value);
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                dataGridView1.CurrentRow.Cells[3].Value = ofd.FileName;
            }
        }

        private string GetApli(string sName)
        {
            // GetProperty returns null for a name with no matching property, which would throw
            // here; the cast needs the property to be a string.
            return (string)typeof(MySetting).GetProperty(sName).GetValue(sd.appSettings, null);
        }

        private void SetApli(string sName, object oValue)
        {
            // Convert.ToString stores a null cell as "", so cleared cells are saved as empty
            // strings.
            typeof(MySetting).GetProperty(sName).SetValue(sd.appSettings, Convert.ToString(oValue), null);
        }

        private void InitializeComponent()
        {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button3 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(14, 14);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "他のアプリを起動する";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4});
            this.dataGridView1.Location = new System.Drawing.Point(12, 40);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(596, 250);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "No";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 36;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "名称";
            this.Column2.Name = "Column2";
            this.Column2.Width = 150;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "略称";
            this.Column3.Name = "Column3";
            this.Column3.Width = 80;
            // 
            // Column4
            // 
            this.Column4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column4.HeaderText = "実行ファイル";
            this.Column4.Name = "Column4";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(12, 300);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(140, 28);
            this.button3.Text = "実行ファイルの参照...";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(440, 300);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 28);
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(528, 300);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.Text = "キャンセル";
            // 
            // Form31
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(620, 340);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form31";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ランチャー設定";
            this.Load += new System.EventHandler(this.Form31_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
