/*
 * Builds the tabbed form's controls, grids, list views and 200 ms timers, and wires each event to
 * its handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Net.Sockets;
using Microsoft.Win32;
using FirebirdSql.Data.FirebirdClient;
using ORCAConnect;

namespace DocCreate
{
    public partial class Form3 : Form
    {
        /// <summary>
        /// Layout is suspended before the property settings and resumed after them, so they cause
        /// one layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ColumnHeader columnHeaderSpacer;
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle16 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle17 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle18 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle19 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle20 = new DataGridViewCellStyle();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            button26 = new Button();
            button4 = new Button();
            label4 = new Label();
            dateTimePicker1 = new DateTimePicker();
            groupBox3 = new GroupBox();
            lbSelClass = new Label();
            button18 = new Button();
            button17 = new Button();
            button16 = new Button();
            lbSelBikou = new Label();
            label14 = new Label();
            lbSelMail = new Label();
            textBox14 = new TextBox();
            lbSelFax = new Label();
            label3 = new Label();
            lbSelTel = new Label();
            label5 = new Label();
            label11 = new Label();
            lbSelDoctor = new Label();
            label10 = new Label();
            lbSelHosp = new Label();
            label9 = new Label();
            lbSelKa = new Label();
            label8 = new Label();
            label6 = new Label();
            label7 = new Label();
            groupBox2 = new GroupBox();
            panel8 = new Panel();
            panel7 = new Panel();
            listView9 = new ListView();
            chSyubetu = new ColumnHeader();
            chHosp = new ColumnHeader();
            listView10 = new ListView();
            chKa = new ColumnHeader();
            chKensa1 = new ColumnHeader();
            chKensa2 = new ColumnHeader();
            chKensa3 = new ColumnHeader();
            chKensa4 = new ColumnHeader();
            chKensa5 = new ColumnHeader();
            listView5 = new ListView();
            chDoctor = new ColumnHeader();
            chTel = new ColumnHeader();
            chFax = new ColumnHeader();
            chEmail = new ColumnHeader();
            chBikou = new ColumnHeader();
            button14 = new Button();
            tabPage2 = new TabPage();
            checkBox10 = new CheckBox();
            checkBox9 = new CheckBox();
            checkBox8 = new CheckBox();
            label15 = new Label();
            checkBox7 = new CheckBox();
            checkBox6 = new CheckBox();
            listView1 = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            columnHeader4 = new ColumnHeader();
            columnHeader5 = new ColumnHeader();
            columnHeader6 = new ColumnHeader();
            columnHeader7 = new ColumnHeader();
            columnHeader35 = new ColumnHeader();
            columnHeader31 = new ColumnHeader();
            columnHeader40 = new ColumnHeader();
            tabPage5 = new TabPage();
            button3 = new Button();
            dataGridView1 = new DataGridView();
            Column1 = new DataGridViewCheckBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            Column3 = new DataGridViewTextBoxColumn();
            Column4 = new DataGridViewTextBoxColumn();
            button10 = new Button();
            tabPage3 = new TabPage();
            dataGridView2 = new DataGridView();
            dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            button5 = new Button();
            button6 = new Button();
            tabPage9 = new TabPage();
            button7 = new Button();
            dataGridView3 = new DataGridView();
            dataGridViewCheckBoxColumn2 = new DataGridViewCheckBoxColumn();
            dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
            tabPage12 = new TabPage();
            dataGridView4 = new DataGridView();
            dataGridViewCheckBoxColumn3 = new DataGridViewCheckBoxColumn();
            dataGridViewTextBoxColumn7 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn8 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn9 = new DataGridViewTextBoxColumn();
            tabPage4 = new TabPage();
            button8 = new Button();
            panel1 = new Panel();
            listView4 = new ListView();
            columnHeader20 = new ColumnHeader();
            columnHeader21 = new ColumnHeader();
            columnHeader22 = new ColumnHeader();
            columnHeader23 = new ColumnHeader();
            splitter1 = new Splitter();
            listView3 = new ListView();
            columnHeader15 = new ColumnHeader();
            columnHeader16 = new ColumnHeader();
            columnHeader17 = new ColumnHeader();
            columnHeader18 = new ColumnHeader();
            columnHeader19 = new ColumnHeader();
            columnHeader8 = new ColumnHeader();
            columnHeader9 = new ColumnHeader();
            tabPage8 = new TabPage();
            panel9 = new Panel();
            groupBox4 = new GroupBox();
            textBox8 = new TextBox();
            textBox7 = new TextBox();
            textBox6 = new TextBox();
            textBox5 = new TextBox();
            textBox4 = new TextBox();
            textBox3 = new TextBox();
            textBox2 = new TextBox();
            textBox1 = new TextBox();
            checkBox4 = new CheckBox();
            checkBox3 = new CheckBox();
            checkBox2 = new CheckBox();
            checkBox1 = new CheckBox();
            groupBox5 = new GroupBox();
            listView11 = new ListView();
            columnHeader34 = new ColumnHeader();
            columnHeader38 = new ColumnHeader();
            columnHeader39 = new ColumnHeader();
            groupBox1 = new GroupBox();
            textBox12 = new TextBox();
            textBox13 = new TextBox();
            textBox11 = new TextBox();
            textBox10 = new TextBox();
            textBox9 = new TextBox();
            checkBox5 = new CheckBox();
            tabPage7 = new TabPage();
            button28 = new Button();
            button13 = new Button();
            button12 = new Button();
            listView2 = new ListView();
            columnHeader29 = new ColumnHeader();
            columnHeader10 = new ColumnHeader();
            columnHeader11 = new ColumnHeader();
            columnHeader12 = new ColumnHeader();
            columnHeader13 = new ColumnHeader();
            columnHeader24 = new ColumnHeader();
            columnHeader25 = new ColumnHeader();
            columnHeader26 = new ColumnHeader();
            columnHeader27 = new ColumnHeader();
            columnHeader28 = new ColumnHeader();
            tabPage6 = new TabPage();
            button27 = new Button();
            listView6 = new ListView();
            columnHeader30 = new ColumnHeader();
            columnHeader14 = new ColumnHeader();
            button15 = new Button();
            tabPage10 = new TabPage();
            panel2 = new Panel();
            listView7 = new ListView();
            columnHeader36 = new ColumnHeader();
            columnHeader37 = new ColumnHeader();
            label12 = new Label();
            tabPage11 = new TabPage();
            panel3 = new Panel();
            label13 = new Label();
            listView8 = new ListView();
            columnHeader32 = new ColumnHeader();
            columnHeader33 = new ColumnHeader();
            tabPage13 = new TabPage();
            panel4 = new Panel();
            listBox2 = new ListBox();
            button20 = new Button();
            button25 = new Button();
            label16 = new Label();
            panel5 = new Panel();
            panel6 = new Panel();
            label2 = new Label();
            textBox16 = new TextBox();
            splitter2 = new Splitter();
            listBox1 = new ListBox();
            button9 = new Button();
            label1 = new Label();
            button19 = new Button();
            textBox15 = new TextBox();
            button21 = new Button();
            button22 = new Button();
            button23 = new Button();
            button24 = new Button();
            button1 = new Button();
            button2 = new Button();
            button11 = new Button();
            LblMes = new Label();
            toolTip1 = new ToolTip(components);
            tmByomei = new Timer(components);
            tmSinryo = new Timer(components);
            tmYakureki = new Timer(components);
            tmKensareki = new Timer(components);
            tmChusya = new Timer(components);
            tmMemo = new Timer(components);
            tmKinkiYakuzai = new Timer(components);
            columnHeaderSpacer = new ColumnHeader();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox2.SuspendLayout();
            panel8.SuspendLayout();
            panel7.SuspendLayout();
            tabPage2.SuspendLayout();
            tabPage5.SuspendLayout();
            ((ISupportInitialize)dataGridView1).BeginInit();
            tabPage3.SuspendLayout();
            ((ISupportInitialize)dataGridView2).BeginInit();
            tabPage9.SuspendLayout();
            ((ISupportInitialize)dataGridView3).BeginInit();
            tabPage12.SuspendLayout();
            ((ISupportInitialize)dataGridView4).BeginInit();
            tabPage4.SuspendLayout();
            panel1.SuspendLayout();
            tabPage8.SuspendLayout();
            panel9.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox5.SuspendLayout();
            groupBox1.SuspendLayout();
            tabPage7.SuspendLayout();
            tabPage6.SuspendLayout();
            tabPage10.SuspendLayout();
            panel2.SuspendLayout();
            tabPage11.SuspendLayout();
            panel3.SuspendLayout();
            tabPage13.SuspendLayout();
            panel4.SuspendLayout();
            panel5.SuspendLayout();
            panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // columnHeaderSpacer
            // 
            columnHeaderSpacer.Text = "";
            columnHeaderSpacer.Width = 0;
            // 
            // tabControl1
            // 
            tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Controls.Add(tabPage5);
            tabControl1.Controls.Add(tabPage3);
            tabControl1.Controls.Add(tabPage9);
            tabControl1.Controls.Add(tabPage12);
            tabControl1.Controls.Add(tabPage4);
            tabControl1.Controls.Add(tabPage8);
            tabControl1.Controls.Add(tabPage7);
            tabControl1.Controls.Add(tabPage6);
            tabControl1.Controls.Add(tabPage10);
            tabControl1.Controls.Add(tabPage11);
            tabControl1.Controls.Add(tabPage13);
            tabControl1.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
            tabControl1.ItemSize = new Size(96, 30);
            tabControl1.Location = new Point(2, 2);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(562, 624);
            tabControl1.SizeMode = TabSizeMode.FillToRight;
            tabControl1.TabIndex = 28;
            tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(button26);
            tabPage1.Controls.Add(button4);
            tabPage1.Controls.Add(label4);
            tabPage1.Controls.Add(dateTimePicker1);
            tabPage1.Controls.Add(groupBox3);
            tabPage1.Controls.Add(groupBox2);
            tabPage1.Controls.Add(button14);
            tabPage1.Location = new Point(4, 34);
            tabPage1.Margin = new Padding(2);
            tabPage1.Name = "tabPage1";
            tabPage1.Size = new Size(554, 586);
            tabPage1.TabIndex = 6;
            tabPage1.Text = "紹介先";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // button26
            // 
            button26.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button26.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            button26.Location = new Point(463, 10);
            button26.Name = "button26";
            button26.Size = new Size(83, 29);
            button26.TabIndex = 24;
            button26.Text = "紹介先管理";
            button26.UseVisualStyleBackColor = true;
            button26.Click += new EventHandler(button26_Click);
            // 
            // button4
            // 
            button4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button4.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 128);
            button4.Location = new Point(391, 10);
            button4.Name = "button4";
            button4.Size = new Size(69, 29);
            button4.TabIndex = 23;
            button4.Text = "選択クリア";
            button4.UseVisualStyleBackColor = true;
            button4.Click += new EventHandler(button4_Click);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            label4.ForeColor = Color.Blue;
            label4.Location = new Point(5, 17);
            label4.Name = "label4";
            label4.Size = new Size(93, 16);
            label4.TabIndex = 4;
            label4.Text = "文書発行日";
            // 
            // dateTimePicker1
            // 
            dateTimePicker1.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            dateTimePicker1.Location = new Point(102, 13);
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.Size = new Size(150, 23);
            dateTimePicker1.TabIndex = 5;
            dateTimePicker1.ValueChanged += new EventHandler(dateTimePicker1_ValueChanged);
            // 
            // groupBox3
            // 
            groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox3.Controls.Add(lbSelClass);
            groupBox3.Controls.Add(button18);
            groupBox3.Controls.Add(button17);
            groupBox3.Controls.Add(button16);
            groupBox3.Controls.Add(lbSelBikou);
            groupBox3.Controls.Add(label14);
            groupBox3.Controls.Add(lbSelMail);
            groupBox3.Controls.Add(textBox14);
            groupBox3.Controls.Add(lbSelFax);
            groupBox3.Controls.Add(label3);
            groupBox3.Controls.Add(lbSelTel);
            groupBox3.Controls.Add(label5);
            groupBox3.Controls.Add(label11);
            groupBox3.Controls.Add(lbSelDoctor);
            groupBox3.Controls.Add(label10);
            groupBox3.Controls.Add(lbSelHosp);
            groupBox3.Controls.Add(label9);
            groupBox3.Controls.Add(lbSelKa);
            groupBox3.Controls.Add(label8);
            groupBox3.Controls.Add(label6);
            groupBox3.Controls.Add(label7);
            groupBox3.Location = new Point(5, 39);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(544, 141);
            groupBox3.TabIndex = 20;
            groupBox3.TabStop = false;
            groupBox3.Enter += new EventHandler(groupBox3_Enter);
            // 
            // lbSelClass
            // 
            lbSelClass.AutoSize = true;
            lbSelClass.Location = new Point(9, 95);
            lbSelClass.Name = "lbSelClass";
            lbSelClass.Size = new Size(0, 15);
            lbSelClass.TabIndex = 23;
            lbSelClass.Visible = false;
            // 
            // button18
            // 
            button18.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button18.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 128);
            button18.Location = new Point(404, 11);
            button18.Name = "button18";
            button18.Size = new Size(68, 29);
            button18.TabIndex = 22;
            button18.Text = "医師追加";
            button18.UseVisualStyleBackColor = true;
            button18.Visible = false;
            button18.Click += new EventHandler(button18_Click);
            // 
            // button17
            // 
            button17.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button17.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 128);
            button17.Location = new Point(473, 11);
            button17.Name = "button17";
            button17.Size = new Size(68, 29);
            button17.TabIndex = 21;
            button17.Text = "新規作成";
            button17.UseVisualStyleBackColor = true;
            button17.Visible = false;
            button17.Click += new EventHandler(button17_Click);
            // 
            // button16
            // 
            button16.Location = new Point(190, 10);
            button16.Name = "button16";
            button16.Size = new Size(61, 24);
            button16.TabIndex = 2;
            button16.Text = "検索";
            button16.UseVisualStyleBackColor = true;
            button16.Click += new EventHandler(button16_Click);
            // 
            // lbSelBikou
            // 
            lbSelBikou.AutoSize = true;
            lbSelBikou.Location = new Point(324, 116);
            lbSelBikou.Name = "lbSelBikou";
            lbSelBikou.Size = new Size(0, 15);
            lbSelBikou.TabIndex = 19;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new Point(6, 14);
            label14.Name = "label14";
            label14.Size = new Size(67, 15);
            label14.TabIndex = 1;
            label14.Text = "医師検索";
            // 
            // lbSelMail
            // 
            lbSelMail.AutoSize = true;
            lbSelMail.Location = new Point(324, 96);
            lbSelMail.Name = "lbSelMail";
            lbSelMail.Size = new Size(0, 15);
            lbSelMail.TabIndex = 18;
            // 
            // textBox14
            // 
            textBox14.ImeMode = ImeMode.Hiragana;
            textBox14.Location = new Point(75, 11);
            textBox14.Name = "textBox14";
            textBox14.Size = new Size(113, 22);
            textBox14.TabIndex = 0;
            textBox14.KeyDown += new KeyEventHandler(textBox14_KeyDown);
            // 
            // lbSelFax
            // 
            lbSelFax.AutoSize = true;
            lbSelFax.Location = new Point(324, 75);
            lbSelFax.Name = "lbSelFax";
            lbSelFax.Size = new Size(0, 15);
            lbSelFax.TabIndex = 17;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(6, 34);
            label3.Name = "label3";
            label3.Size = new Size(82, 15);
            label3.TabIndex = 3;
            label3.Text = "紹介先情報";
            // 
            // lbSelTel
            // 
            lbSelTel.AutoSize = true;
            lbSelTel.Location = new Point(324, 55);
            lbSelTel.Name = "lbSelTel";
            lbSelTel.Size = new Size(0, 15);
            lbSelTel.TabIndex = 16;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(5, 57);
            label5.Name = "label5";
            label5.Size = new Size(82, 15);
            label5.TabIndex = 6;
            label5.Text = "医療機関名";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(283, 116);
            label11.Name = "label11";
            label11.Size = new Size(37, 15);
            label11.TabIndex = 12;
            label11.Text = "備考";
            // 
            // lbSelDoctor
            // 
            lbSelDoctor.AutoSize = true;
            lbSelDoctor.Location = new Point(93, 116);
            lbSelDoctor.Name = "lbSelDoctor";
            lbSelDoctor.Size = new Size(0, 15);
            lbSelDoctor.TabIndex = 15;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(286, 95);
            label10.Name = "label10";
            label10.Size = new Size(31, 15);
            label10.TabIndex = 11;
            label10.Text = "Mail";
            // 
            // lbSelHosp
            // 
            lbSelHosp.Location = new Point(93, 42);
            lbSelHosp.Name = "lbSelHosp";
            lbSelHosp.Size = new Size(193, 44);
            lbSelHosp.TabIndex = 13;
            lbSelHosp.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new Point(285, 76);
            label9.Name = "label9";
            label9.Size = new Size(33, 15);
            label9.TabIndex = 10;
            label9.Text = "FAX";
            // 
            // lbSelKa
            // 
            lbSelKa.AutoSize = true;
            lbSelKa.Location = new Point(93, 93);
            lbSelKa.Name = "lbSelKa";
            lbSelKa.Size = new Size(0, 15);
            lbSelKa.TabIndex = 14;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(286, 56);
            label8.Name = "label8";
            label8.Size = new Size(32, 15);
            label8.TabIndex = 9;
            label8.Text = "TEL";
            label8.MouseHover += new EventHandler(label8_MouseHover);
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(35, 93);
            label6.Name = "label6";
            label6.Size = new Size(52, 15);
            label6.TabIndex = 7;
            label6.Text = "診療科";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(35, 115);
            label7.Name = "label7";
            label7.Size = new Size(52, 15);
            label7.TabIndex = 8;
            label7.Text = "医師名";
            // 
            // groupBox2
            // 
            groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox2.Controls.Add(panel8);
            groupBox2.Location = new Point(5, 185);
            groupBox2.Margin = new Padding(2);
            groupBox2.Name = "groupBox2";
            groupBox2.Padding = new Padding(2);
            groupBox2.Size = new Size(544, 399);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            // 
            // panel8
            // 
            panel8.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel8.AutoScroll = true;
            panel8.AutoScrollMinSize = new Size(300, 360);
            panel8.Controls.Add(panel7);
            panel8.Location = new Point(3, 11);
            panel8.Name = "panel8";
            panel8.Size = new Size(538, 388);
            panel8.TabIndex = 9;
            // 
            // panel7
            // 
            panel7.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel7.Controls.Add(listView9);
            panel7.Controls.Add(listView10);
            panel7.Controls.Add(listView5);
            panel7.Location = new Point(0, 0);
            panel7.MinimumSize = new Size(300, 360);
            panel7.Name = "panel7";
            panel7.Size = new Size(536, 388);
            panel7.TabIndex = 8;
            // 
            // listView9
            // 
            listView9.Activation = ItemActivation.OneClick;
            listView9.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            listView9.Columns.AddRange(new ColumnHeader[] {
                chSyubetu,
                chHosp});
            listView9.FullRowSelect = true;
            listView9.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView9.HideSelection = false;
            listView9.Location = new Point(0, 0);
            listView9.MinimumSize = new Size(300, 120);
            listView9.MultiSelect = false;
            listView9.Name = "listView9";
            listView9.Size = new Size(536, 120);
            listView9.TabIndex = 5;
            listView9.UseCompatibleStateImageBehavior = false;
            listView9.View = View.Details;
            listView9.SelectedIndexChanged += new EventHandler(listView9_SelectedIndexChanged);
            // 
            // chSyubetu
            // 
            chSyubetu.Text = "種別";
            chSyubetu.Width = 120;
            // 
            // chHosp
            // 
            chHosp.Text = "医療機関名";
            chHosp.Width = 410;
            // 
            // listView10
            // 
            listView10.Activation = ItemActivation.OneClick;
            listView10.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            listView10.Columns.AddRange(new ColumnHeader[] {
                chKa,
                chKensa1,
                chKensa2,
                chKensa3,
                chKensa4,
                chKensa5});
            listView10.FullRowSelect = true;
            listView10.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView10.HideSelection = false;
            listView10.Location = new Point(0, 120);
            listView10.MinimumSize = new Size(300, 120);
            listView10.MultiSelect = false;
            listView10.Name = "listView10";
            listView10.Size = new Size(536, 120);
            listView10.TabIndex = 7;
            listView10.UseCompatibleStateImageBehavior = false;
            listView10.View = View.Details;
            listView10.SelectedIndexChanged += new EventHandler(listView10_SelectedIndexChanged);
            // 
            // chKa
            // 
            chKa.Text = "診療科";
            chKa.Width = 80;
            // 
            // chKensa1
            // 
            chKensa1.Text = "検査１";
            chKensa1.Width = 90;
            // 
            // chKensa2
            // 
            chKensa2.Text = "検査２";
            chKensa2.Width = 90;
            // 
            // chKensa3
            // 
            chKensa3.Text = "検査３";
            chKensa3.Width = 90;
            // 
            // chKensa4
            // 
            chKensa4.Text = "検査４";
            chKensa4.Width = 90;
            // 
            // chKensa5
            // 
            chKensa5.Text = "検査５";
            chKensa5.Width = 90;
            // 
            // listView5
            // 
            listView5.Activation = ItemActivation.OneClick;
            listView5.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView5.Columns.AddRange(new ColumnHeader[] {
                chDoctor,
                chTel,
                chFax,
                chEmail,
                chBikou,
                columnHeaderSpacer});
            listView5.FullRowSelect = true;
            listView5.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView5.HideSelection = false;
            listView5.Location = new Point(0, 240);
            listView5.MinimumSize = new Size(300, 120);
            listView5.MultiSelect = false;
            listView5.Name = "listView5";
            listView5.Size = new Size(536, 148);
            listView5.TabIndex = 4;
            listView5.UseCompatibleStateImageBehavior = false;
            listView5.View = View.Details;
            listView5.SelectedIndexChanged += new EventHandler(listView5_SelectedIndexChanged);
            listView5.KeyDown += new KeyEventHandler(listView5_KeyDown);
            // 
            // chDoctor
            // 
            chDoctor.Text = "医師名";
            chDoctor.Width = 120;
            // 
            // chTel
            // 
            chTel.Text = "電話番号";
            chTel.Width = 100;
            // 
            // chFax
            // 
            chFax.Text = "FAX番号";
            chFax.Width = 100;
            // 
            // chEmail
            // 
            chEmail.Text = "メールアドレス";
            chEmail.Width = 100;
            // 
            // chBikou
            // 
            chBikou.Text = "備考";
            chBikou.Width = 110;
            // 
            // button14
            // 
            button14.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button14.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 128);
            button14.Location = new Point(478, 10);
            button14.Name = "button14";
            button14.Size = new Size(68, 29);
            button14.TabIndex = 2;
            button14.Text = "CSV取込";
            button14.UseVisualStyleBackColor = true;
            button14.Visible = false;
            button14.Click += new EventHandler(button14_Click);
            // 
            // tabPage2
            // 
            tabPage2.BackColor = Color.Transparent;
            tabPage2.Controls.Add(checkBox10);
            tabPage2.Controls.Add(checkBox9);
            tabPage2.Controls.Add(checkBox8);
            tabPage2.Controls.Add(label15);
            tabPage2.Controls.Add(checkBox7);
            tabPage2.Controls.Add(checkBox6);
            tabPage2.Controls.Add(listView1);
            tabPage2.ForeColor = SystemColors.ControlText;
            tabPage2.Location = new Point(4, 34);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(554, 586);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "病名";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // checkBox10
            // 
            checkBox10.AutoSize = true;
            checkBox10.Checked = true;
            checkBox10.CheckState = CheckState.Checked;
            checkBox10.Location = new Point(257, 6);
            checkBox10.Name = "checkBox10";
            checkBox10.Size = new Size(56, 19);
            checkBox10.TabIndex = 4;
            checkBox10.Text = "移行";
            checkBox10.UseVisualStyleBackColor = true;
            checkBox10.CheckedChanged += new EventHandler(checkBox10_CheckedChanged);
            // 
            // checkBox9
            // 
            checkBox9.AutoSize = true;
            checkBox9.Checked = true;
            checkBox9.CheckState = CheckState.Checked;
            checkBox9.Location = new Point(195, 6);
            checkBox9.Name = "checkBox9";
            checkBox9.Size = new Size(56, 19);
            checkBox9.TabIndex = 3;
            checkBox9.Text = "死亡";
            checkBox9.UseVisualStyleBackColor = true;
            checkBox9.CheckedChanged += new EventHandler(checkBox9_CheckedChanged);
            // 
            // checkBox8
            // 
            checkBox8.AutoSize = true;
            checkBox8.Checked = true;
            checkBox8.CheckState = CheckState.Checked;
            checkBox8.Location = new Point(133, 6);
            checkBox8.Name = "checkBox8";
            checkBox8.Size = new Size(56, 19);
            checkBox8.TabIndex = 2;
            checkBox8.Text = "中止";
            checkBox8.UseVisualStyleBackColor = true;
            checkBox8.CheckedChanged += new EventHandler(checkBox8_CheckedChanged);
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new Point(1, 7);
            label15.Name = "label15";
            label15.Size = new Size(67, 15);
            label15.TabIndex = 36;
            label15.Text = "表示転帰";
            // 
            // checkBox7
            // 
            checkBox7.AutoSize = true;
            checkBox7.Checked = true;
            checkBox7.CheckState = CheckState.Checked;
            checkBox7.Location = new Point(71, 6);
            checkBox7.Name = "checkBox7";
            checkBox7.Size = new Size(56, 19);
            checkBox7.TabIndex = 1;
            checkBox7.Text = "治癒";
            checkBox7.UseVisualStyleBackColor = true;
            checkBox7.CheckedChanged += new EventHandler(checkBox7_CheckedChanged);
            // 
            // checkBox6
            // 
            checkBox6.AutoSize = true;
            checkBox6.Checked = true;
            checkBox6.CheckState = CheckState.Checked;
            checkBox6.Location = new Point(506, 7);
            checkBox6.Name = "checkBox6";
            checkBox6.Size = new Size(56, 19);
            checkBox6.TabIndex = 3;
            checkBox6.Text = "継続";
            checkBox6.UseVisualStyleBackColor = true;
            checkBox6.Visible = false;
            checkBox6.CheckedChanged += new EventHandler(checkBox6_CheckedChanged);
            // 
            // listView1
            // 
            listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView1.CheckBoxes = true;
            listView1.Columns.AddRange(new ColumnHeader[] {
                columnHeader1,
                columnHeader2,
                columnHeader3,
                columnHeader4,
                columnHeader5,
                columnHeader6,
                columnHeader7,
                columnHeader35,
                columnHeader31,
                columnHeader40});
            listView1.FullRowSelect = true;
            listView1.Location = new Point(0, 28);
            listView1.Name = "listView1";
            listView1.Size = new Size(551, 563);
            listView1.TabIndex = 0;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = View.Details;
            listView1.ColumnClick += new ColumnClickEventHandler(listView1_ColumnClick);
            listView1.SelectedIndexChanged += new EventHandler(listView1_SelectedIndexChanged);
            listView1.MouseDown += new MouseEventHandler(listView1_MouseDown);
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "";
            columnHeader1.Width = 0;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "No";
            columnHeader2.TextAlign = HorizontalAlignment.Right;
            columnHeader2.Width = 35;
            // 
            // columnHeader3
            // 
            columnHeader3.Text = "主";
            columnHeader3.TextAlign = HorizontalAlignment.Center;
            columnHeader3.Width = 35;
            // 
            // columnHeader4
            // 
            columnHeader4.Text = "病名";
            columnHeader4.Width = 120;
            // 
            // columnHeader5
            // 
            columnHeader5.Text = "疑";
            columnHeader5.TextAlign = HorizontalAlignment.Center;
            columnHeader5.Width = 35;
            // 
            // columnHeader6
            // 
            columnHeader6.Text = "開始日";
            columnHeader6.Width = 120;
            // 
            // columnHeader7
            // 
            columnHeader7.Text = "転帰";
            columnHeader7.Width = 50;
            // 
            // columnHeader35
            // 
            columnHeader35.Text = "転帰日";
            columnHeader35.Width = 120;
            // 
            // columnHeader31
            // 
            columnHeader31.Text = "原疾患";
            columnHeader31.Width = 120;
            // 
            // columnHeader40
            // 
            columnHeader40.Text = "合併症";
            columnHeader40.Width = 120;
            // 
            // tabPage5
            // 
            tabPage5.Controls.Add(button3);
            tabPage5.Controls.Add(dataGridView1);
            tabPage5.Controls.Add(button10);
            tabPage5.Location = new Point(4, 34);
            tabPage5.Name = "tabPage5";
            tabPage5.Size = new Size(554, 586);
            tabPage5.TabIndex = 4;
            tabPage5.Text = "診療";
            tabPage5.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            button3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button3.Location = new Point(186, 553);
            button3.Name = "button3";
            button3.Size = new Size(180, 30);
            button3.TabIndex = 4;
            button3.Text = "ORCAデータ取得";
            button3.UseVisualStyleBackColor = true;
            button3.Click += new EventHandler(button3_Click);
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.White;
            dataGridViewCellStyle1.ForeColor = Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = Color.RoyalBlue;
            dataGridViewCellStyle1.SelectionForeColor = Color.Black;
            dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridView1.ColumnHeadersHeight = 35;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
                Column1,
                Column2,
                Column3,
                Column4});
            dataGridView1.EditMode = DataGridViewEditMode.EditProgrammatically;
            dataGridView1.EnableHeadersVisualStyles = false;
            dataGridView1.Location = new Point(0, 0);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.ReadOnly = true;
            dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle2.BackColor = Color.White;
            dataGridViewCellStyle2.ForeColor = Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = Color.Black;
            dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle2;
            dataGridView1.RowTemplate.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            dataGridView1.RowTemplate.Height = 21;
            dataGridView1.RowTemplate.Resizable = DataGridViewTriState.False;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dataGridView1.Size = new Size(554, 550);
            dataGridView1.TabIndex = 3;
            dataGridView1.CellPainting += new DataGridViewCellPaintingEventHandler(dataGridView1_CellPainting);
            dataGridView1.CellStateChanged += new DataGridViewCellStateChangedEventHandler(dataGridView1_CellStateChanged);
            dataGridView1.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dataGridView1_RowPostPaint);
            dataGridView1.MouseDown += new MouseEventHandler(dataGridView1_MouseDown);
            dataGridView1.Resize += new EventHandler(dataGridView1_Resize);
            // 
            // Column1
            // 
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = Color.White;
            dataGridViewCellStyle3.ForeColor = Color.Black;
            dataGridViewCellStyle3.NullValue = false;
            dataGridViewCellStyle3.SelectionBackColor = Color.White;
            dataGridViewCellStyle3.SelectionForeColor = Color.Black;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            Column1.DefaultCellStyle = dataGridViewCellStyle3;
            Column1.FillWeight = 30F;
            Column1.Frozen = true;
            Column1.HeaderText = "";
            Column1.MinimumWidth = 30;
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            Column1.Resizable = DataGridViewTriState.False;
            Column1.Visible = false;
            Column1.Width = 30;
            // 
            // Column2
            // 
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle4.BackColor = Color.White;
            dataGridViewCellStyle4.ForeColor = Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = Color.White;
            dataGridViewCellStyle4.SelectionForeColor = Color.Black;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            Column2.DefaultCellStyle = dataGridViewCellStyle4;
            Column2.FillWeight = 150F;
            Column2.Frozen = true;
            Column2.HeaderText = "診療日";
            Column2.MinimumWidth = 100;
            Column2.Name = "Column2";
            Column2.ReadOnly = true;
            Column2.SortMode = DataGridViewColumnSortMode.NotSortable;
            Column2.Width = 150;
            // 
            // Column3
            // 
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle5.BackColor = Color.White;
            dataGridViewCellStyle5.ForeColor = Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = Color.White;
            dataGridViewCellStyle5.SelectionForeColor = Color.Black;
            dataGridViewCellStyle5.WrapMode = DataGridViewTriState.True;
            Column3.DefaultCellStyle = dataGridViewCellStyle5;
            Column3.Frozen = true;
            Column3.HeaderText = "内容";
            Column3.MinimumWidth = 200;
            Column3.Name = "Column3";
            Column3.ReadOnly = true;
            Column3.SortMode = DataGridViewColumnSortMode.NotSortable;
            Column3.Width = 320;
            // 
            // Column4
            // 
            Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            Column4.Frozen = true;
            Column4.HeaderText = "OPID";
            Column4.Name = "Column4";
            Column4.ReadOnly = true;
            Column4.Resizable = DataGridViewTriState.False;
            Column4.SortMode = DataGridViewColumnSortMode.NotSortable;
            Column4.Visible = false;
            Column4.Width = 5;
            // 
            // button10
            // 
            button10.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button10.Location = new Point(0, 553);
            button10.Name = "button10";
            button10.Size = new Size(180, 30);
            button10.TabIndex = 0;
            button10.Text = "ORCAデータ取得";
            button10.UseVisualStyleBackColor = true;
            button10.Click += new EventHandler(button10_Click);
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(dataGridView2);
            tabPage3.Controls.Add(button5);
            tabPage3.Controls.Add(button6);
            tabPage3.Location = new Point(4, 34);
            tabPage3.Name = "tabPage3";
            tabPage3.Size = new Size(554, 586);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "投薬";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // dataGridView2
            // 
            dataGridView2.AllowUserToAddRows = false;
            dataGridView2.AllowUserToDeleteRows = false;
            dataGridView2.AllowUserToResizeRows = false;
            dataGridViewCellStyle6.SelectionBackColor = SystemColors.Highlight;
            dataGridView2.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle6;
            dataGridView2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridView2.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridView2.ColumnHeadersHeight = 35;
            dataGridView2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridView2.Columns.AddRange(new DataGridViewColumn[] {
                dataGridViewCheckBoxColumn1,
                dataGridViewTextBoxColumn1,
                dataGridViewTextBoxColumn2,
                dataGridViewTextBoxColumn3});
            dataGridView2.EnableHeadersVisualStyles = false;
            dataGridView2.Location = new Point(0, 0);
            dataGridView2.Name = "dataGridView2";
            dataGridView2.RowHeadersVisible = false;
            dataGridViewCellStyle7.BackColor = Color.White;
            dataGridViewCellStyle7.ForeColor = Color.Black;
            dataGridViewCellStyle7.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = Color.Black;
            dataGridView2.RowsDefaultCellStyle = dataGridViewCellStyle7;
            dataGridView2.RowTemplate.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            dataGridView2.RowTemplate.Height = 21;
            dataGridView2.RowTemplate.Resizable = DataGridViewTriState.False;
            dataGridView2.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dataGridView2.Size = new Size(554, 586);
            dataGridView2.TabIndex = 4;
            dataGridView2.CellPainting += new DataGridViewCellPaintingEventHandler(dataGridView2_CellPainting);
            dataGridView2.CellStateChanged += new DataGridViewCellStateChangedEventHandler(dataGridView2_CellStateChanged);
            dataGridView2.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dataGridView2_RowPostPaint);
            dataGridView2.MouseDown += new MouseEventHandler(dataGridView2_MouseDown);
            dataGridView2.Resize += new EventHandler(dataGridView2_Resize);
            // 
            // dataGridViewCheckBoxColumn1
            // 
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = Color.White;
            dataGridViewCellStyle8.ForeColor = Color.Black;
            dataGridViewCellStyle8.NullValue = false;
            dataGridViewCellStyle8.SelectionBackColor = Color.White;
            dataGridViewCellStyle8.SelectionForeColor = Color.Black;
            dataGridViewCellStyle8.WrapMode = DataGridViewTriState.False;
            dataGridViewCheckBoxColumn1.DefaultCellStyle = dataGridViewCellStyle8;
            dataGridViewCheckBoxColumn1.FillWeight = 30F;
            dataGridViewCheckBoxColumn1.Frozen = true;
            dataGridViewCheckBoxColumn1.HeaderText = "";
            dataGridViewCheckBoxColumn1.MinimumWidth = 30;
            dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            dataGridViewCheckBoxColumn1.Resizable = DataGridViewTriState.False;
            dataGridViewCheckBoxColumn1.Visible = false;
            dataGridViewCheckBoxColumn1.Width = 30;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle9.BackColor = Color.White;
            dataGridViewCellStyle9.ForeColor = Color.Black;
            dataGridViewCellStyle9.SelectionBackColor = Color.White;
            dataGridViewCellStyle9.SelectionForeColor = Color.Black;
            dataGridViewCellStyle9.WrapMode = DataGridViewTriState.True;
            dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle9;
            dataGridViewTextBoxColumn1.FillWeight = 150F;
            dataGridViewTextBoxColumn1.Frozen = true;
            dataGridViewTextBoxColumn1.HeaderText = "診療日";
            dataGridViewTextBoxColumn1.MinimumWidth = 100;
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn1.Width = 150;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle10.BackColor = Color.White;
            dataGridViewCellStyle10.ForeColor = Color.Black;
            dataGridViewCellStyle10.SelectionBackColor = Color.White;
            dataGridViewCellStyle10.SelectionForeColor = Color.Black;
            dataGridViewCellStyle10.WrapMode = DataGridViewTriState.True;
            dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle10;
            dataGridViewTextBoxColumn2.HeaderText = "内容";
            dataGridViewTextBoxColumn2.MinimumWidth = 200;
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            dataGridViewTextBoxColumn2.ReadOnly = true;
            dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn2.Width = 320;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewTextBoxColumn3.HeaderText = "OPID";
            dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            dataGridViewTextBoxColumn3.ReadOnly = true;
            dataGridViewTextBoxColumn3.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn3.Visible = false;
            dataGridViewTextBoxColumn3.Width = 5;
            // 
            // button5
            // 
            button5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button5.Location = new Point(414, 1);
            button5.Name = "button5";
            button5.Size = new Size(70, 30);
            button5.TabIndex = 1;
            button5.Text = "全解除";
            button5.UseVisualStyleBackColor = true;
            button5.Visible = false;
            // 
            // button6
            // 
            button6.Location = new Point(0, 1);
            button6.Name = "button6";
            button6.Size = new Size(70, 30);
            button6.TabIndex = 0;
            button6.Text = "全選択";
            button6.UseVisualStyleBackColor = true;
            button6.Visible = false;
            // 
            // tabPage9
            // 
            tabPage9.Controls.Add(button7);
            tabPage9.Controls.Add(dataGridView3);
            tabPage9.Location = new Point(4, 34);
            tabPage9.Name = "tabPage9";
            tabPage9.Size = new Size(554, 586);
            tabPage9.TabIndex = 9;
            tabPage9.Text = "検査";
            tabPage9.UseVisualStyleBackColor = true;
            // 
            // button7
            // 
            button7.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button7.Location = new Point(426, 3);
            button7.Name = "button7";
            button7.Size = new Size(125, 30);
            button7.TabIndex = 6;
            button7.Text = "検査結果参照";
            button7.UseVisualStyleBackColor = true;
            button7.Click += new EventHandler(button7_Click);
            // 
            // dataGridView3
            // 
            dataGridView3.AllowUserToAddRows = false;
            dataGridView3.AllowUserToDeleteRows = false;
            dataGridView3.AllowUserToResizeRows = false;
            dataGridViewCellStyle11.SelectionBackColor = SystemColors.Highlight;
            dataGridView3.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle11;
            dataGridView3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridView3.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridView3.ColumnHeadersHeight = 35;
            dataGridView3.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridView3.Columns.AddRange(new DataGridViewColumn[] {
                dataGridViewCheckBoxColumn2,
                dataGridViewTextBoxColumn4,
                dataGridViewTextBoxColumn5,
                dataGridViewTextBoxColumn6});
            dataGridView3.EnableHeadersVisualStyles = false;
            dataGridView3.Location = new Point(0, 34);
            dataGridView3.Name = "dataGridView3";
            dataGridView3.RowHeadersVisible = false;
            dataGridViewCellStyle12.BackColor = Color.White;
            dataGridViewCellStyle12.ForeColor = Color.Black;
            dataGridViewCellStyle12.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = Color.Black;
            dataGridView3.RowsDefaultCellStyle = dataGridViewCellStyle12;
            dataGridView3.RowTemplate.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            dataGridView3.RowTemplate.Height = 21;
            dataGridView3.RowTemplate.Resizable = DataGridViewTriState.False;
            dataGridView3.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dataGridView3.Size = new Size(551, 549);
            dataGridView3.TabIndex = 5;
            dataGridView3.CellPainting += new DataGridViewCellPaintingEventHandler(dataGridView3_CellPainting);
            dataGridView3.CellStateChanged += new DataGridViewCellStateChangedEventHandler(dataGridView3_CellStateChanged);
            dataGridView3.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dataGridView3_RowPostPaint);
            dataGridView3.MouseDown += new MouseEventHandler(dataGridView3_MouseDown);
            dataGridView3.Resize += new EventHandler(dataGridView3_Resize);
            // 
            // dataGridViewCheckBoxColumn2
            // 
            dataGridViewCellStyle13.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = Color.White;
            dataGridViewCellStyle13.ForeColor = Color.Black;
            dataGridViewCellStyle13.NullValue = false;
            dataGridViewCellStyle13.SelectionBackColor = Color.White;
            dataGridViewCellStyle13.SelectionForeColor = Color.Black;
            dataGridViewCellStyle13.WrapMode = DataGridViewTriState.False;
            dataGridViewCheckBoxColumn2.DefaultCellStyle = dataGridViewCellStyle13;
            dataGridViewCheckBoxColumn2.FillWeight = 30F;
            dataGridViewCheckBoxColumn2.Frozen = true;
            dataGridViewCheckBoxColumn2.HeaderText = "";
            dataGridViewCheckBoxColumn2.MinimumWidth = 30;
            dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            dataGridViewCheckBoxColumn2.Resizable = DataGridViewTriState.False;
            dataGridViewCheckBoxColumn2.Visible = false;
            dataGridViewCheckBoxColumn2.Width = 30;
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewCellStyle14.Alignment = DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle14.BackColor = Color.White;
            dataGridViewCellStyle14.ForeColor = Color.Black;
            dataGridViewCellStyle14.SelectionBackColor = Color.White;
            dataGridViewCellStyle14.SelectionForeColor = Color.Black;
            dataGridViewCellStyle14.WrapMode = DataGridViewTriState.True;
            dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle14;
            dataGridViewTextBoxColumn4.FillWeight = 150F;
            dataGridViewTextBoxColumn4.Frozen = true;
            dataGridViewTextBoxColumn4.HeaderText = "診療日";
            dataGridViewTextBoxColumn4.MinimumWidth = 100;
            dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            dataGridViewTextBoxColumn4.ReadOnly = true;
            dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn4.Width = 150;
            // 
            // dataGridViewTextBoxColumn5
            // 
            dataGridViewCellStyle15.Alignment = DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle15.BackColor = Color.White;
            dataGridViewCellStyle15.ForeColor = Color.Black;
            dataGridViewCellStyle15.SelectionBackColor = Color.White;
            dataGridViewCellStyle15.SelectionForeColor = Color.Black;
            dataGridViewCellStyle15.WrapMode = DataGridViewTriState.True;
            dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle15;
            dataGridViewTextBoxColumn5.HeaderText = "内容";
            dataGridViewTextBoxColumn5.MinimumWidth = 200;
            dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            dataGridViewTextBoxColumn5.ReadOnly = true;
            dataGridViewTextBoxColumn5.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn5.Width = 320;
            // 
            // dataGridViewTextBoxColumn6
            // 
            dataGridViewTextBoxColumn6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewTextBoxColumn6.HeaderText = "OPID";
            dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            dataGridViewTextBoxColumn6.ReadOnly = true;
            dataGridViewTextBoxColumn6.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn6.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn6.Visible = false;
            dataGridViewTextBoxColumn6.Width = 5;
            // 
            // tabPage12
            // 
            tabPage12.Controls.Add(dataGridView4);
            tabPage12.Location = new Point(4, 34);
            tabPage12.Name = "tabPage12";
            tabPage12.Padding = new Padding(3);
            tabPage12.Size = new Size(554, 586);
            tabPage12.TabIndex = 12;
            tabPage12.Text = "注射";
            tabPage12.UseVisualStyleBackColor = true;
            // 
            // dataGridView4
            // 
            dataGridView4.AllowUserToAddRows = false;
            dataGridView4.AllowUserToDeleteRows = false;
            dataGridView4.AllowUserToResizeRows = false;
            dataGridViewCellStyle16.SelectionBackColor = SystemColors.Highlight;
            dataGridView4.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle16;
            dataGridView4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridView4.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridView4.ColumnHeadersHeight = 35;
            dataGridView4.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridView4.Columns.AddRange(new DataGridViewColumn[] {
                dataGridViewCheckBoxColumn3,
                dataGridViewTextBoxColumn7,
                dataGridViewTextBoxColumn8,
                dataGridViewTextBoxColumn9});
            dataGridView4.EnableHeadersVisualStyles = false;
            dataGridView4.Location = new Point(0, 0);
            dataGridView4.Name = "dataGridView4";
            dataGridView4.RowHeadersVisible = false;
            dataGridViewCellStyle17.BackColor = Color.White;
            dataGridViewCellStyle17.ForeColor = Color.Black;
            dataGridViewCellStyle17.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle17.SelectionForeColor = Color.Black;
            dataGridView4.RowsDefaultCellStyle = dataGridViewCellStyle17;
            dataGridView4.RowTemplate.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            dataGridView4.RowTemplate.Height = 21;
            dataGridView4.RowTemplate.Resizable = DataGridViewTriState.False;
            dataGridView4.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dataGridView4.Size = new Size(554, 586);
            dataGridView4.TabIndex = 5;
            dataGridView4.CellPainting += new DataGridViewCellPaintingEventHandler(dataGridView4_CellPainting);
            dataGridView4.CellStateChanged += new DataGridViewCellStateChangedEventHandler(dataGridView4_CellStateChanged);
            dataGridView4.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dataGridView4_RowPostPaint);
            dataGridView4.MouseDown += new MouseEventHandler(dataGridView4_MouseDown);
            dataGridView4.Resize += new EventHandler(dataGridView4_Resize);
            // 
            // dataGridViewCheckBoxColumn3
            // 
            dataGridViewCellStyle18.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle18.BackColor = Color.White;
            dataGridViewCellStyle18.ForeColor = Color.Black;
            dataGridViewCellStyle18.NullValue = false;
            dataGridViewCellStyle18.SelectionBackColor = Color.White;
            dataGridViewCellStyle18.SelectionForeColor = Color.Black;
            dataGridViewCellStyle18.WrapMode = DataGridViewTriState.False;
            dataGridViewCheckBoxColumn3.DefaultCellStyle = dataGridViewCellStyle18;
            dataGridViewCheckBoxColumn3.FillWeight = 30F;
            dataGridViewCheckBoxColumn3.Frozen = true;
            dataGridViewCheckBoxColumn3.HeaderText = "";
            dataGridViewCheckBoxColumn3.MinimumWidth = 30;
            dataGridViewCheckBoxColumn3.Name = "dataGridViewCheckBoxColumn3";
            dataGridViewCheckBoxColumn3.Resizable = DataGridViewTriState.False;
            dataGridViewCheckBoxColumn3.Visible = false;
            dataGridViewCheckBoxColumn3.Width = 30;
            // 
            // dataGridViewTextBoxColumn7
            // 
            dataGridViewCellStyle19.Alignment = DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle19.BackColor = Color.White;
            dataGridViewCellStyle19.ForeColor = Color.Black;
            dataGridViewCellStyle19.SelectionBackColor = Color.White;
            dataGridViewCellStyle19.SelectionForeColor = Color.Black;
            dataGridViewCellStyle19.WrapMode = DataGridViewTriState.True;
            dataGridViewTextBoxColumn7.DefaultCellStyle = dataGridViewCellStyle19;
            dataGridViewTextBoxColumn7.FillWeight = 150F;
            dataGridViewTextBoxColumn7.Frozen = true;
            dataGridViewTextBoxColumn7.HeaderText = "診療日";
            dataGridViewTextBoxColumn7.MinimumWidth = 100;
            dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            dataGridViewTextBoxColumn7.ReadOnly = true;
            dataGridViewTextBoxColumn7.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn7.Width = 150;
            // 
            // dataGridViewTextBoxColumn8
            // 
            dataGridViewCellStyle20.Alignment = DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle20.BackColor = Color.White;
            dataGridViewCellStyle20.ForeColor = Color.Black;
            dataGridViewCellStyle20.SelectionBackColor = Color.White;
            dataGridViewCellStyle20.SelectionForeColor = Color.Black;
            dataGridViewCellStyle20.WrapMode = DataGridViewTriState.True;
            dataGridViewTextBoxColumn8.DefaultCellStyle = dataGridViewCellStyle20;
            dataGridViewTextBoxColumn8.HeaderText = "内容";
            dataGridViewTextBoxColumn8.MinimumWidth = 200;
            dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            dataGridViewTextBoxColumn8.ReadOnly = true;
            dataGridViewTextBoxColumn8.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn8.Width = 320;
            // 
            // dataGridViewTextBoxColumn9
            // 
            dataGridViewTextBoxColumn9.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewTextBoxColumn9.HeaderText = "OPID";
            dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            dataGridViewTextBoxColumn9.ReadOnly = true;
            dataGridViewTextBoxColumn9.Resizable = DataGridViewTriState.False;
            dataGridViewTextBoxColumn9.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn9.Visible = false;
            dataGridViewTextBoxColumn9.Width = 5;
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(button8);
            tabPage4.Controls.Add(panel1);
            tabPage4.Location = new Point(4, 34);
            tabPage4.Name = "tabPage4";
            tabPage4.Size = new Size(554, 586);
            tabPage4.TabIndex = 3;
            tabPage4.Text = "検査結果";
            // 
            // button8
            // 
            button8.Location = new Point(0, 1);
            button8.Name = "button8";
            button8.Size = new Size(125, 30);
            button8.TabIndex = 0;
            button8.Text = "検査結果参照";
            button8.UseVisualStyleBackColor = true;
            button8.Click += new EventHandler(button8_Click);
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel1.Controls.Add(listView4);
            panel1.Controls.Add(splitter1);
            panel1.Controls.Add(listView3);
            panel1.Location = new Point(0, 32);
            panel1.Name = "panel1";
            panel1.Size = new Size(551, 551);
            panel1.TabIndex = 3;
            // 
            // listView4
            // 
            listView4.Columns.AddRange(new ColumnHeader[] {
                columnHeader20,
                columnHeader21,
                columnHeader22,
                columnHeader23});
            listView4.Dock = DockStyle.Fill;
            listView4.FullRowSelect = true;
            listView4.HideSelection = false;
            listView4.Location = new Point(0, 176);
            listView4.Name = "listView4";
            listView4.Size = new Size(551, 375);
            listView4.TabIndex = 3;
            listView4.UseCompatibleStateImageBehavior = false;
            listView4.View = View.Details;
            listView4.MouseClick += new MouseEventHandler(listView4_MouseClick);
            listView4.MouseDown += new MouseEventHandler(listView4_MouseDown);
            // 
            // columnHeader20
            // 
            columnHeader20.Text = "項目名";
            columnHeader20.Width = 150;
            // 
            // columnHeader21
            // 
            columnHeader21.Text = "結果";
            columnHeader21.Width = 120;
            // 
            // columnHeader22
            // 
            columnHeader22.Text = "単位";
            columnHeader22.Width = 80;
            // 
            // columnHeader23
            // 
            columnHeader23.Text = "基準値";
            columnHeader23.Width = 100;
            // 
            // splitter1
            // 
            splitter1.Dock = DockStyle.Top;
            splitter1.Location = new Point(0, 171);
            splitter1.Name = "splitter1";
            splitter1.Size = new Size(551, 5);
            splitter1.TabIndex = 3;
            splitter1.TabStop = false;
            // 
            // listView3
            // 
            listView3.CheckBoxes = true;
            listView3.Columns.AddRange(new ColumnHeader[] {
                columnHeader15,
                columnHeader16,
                columnHeader17,
                columnHeader18,
                columnHeader19,
                columnHeader8,
                columnHeader9});
            listView3.Dock = DockStyle.Top;
            listView3.FullRowSelect = true;
            listView3.HideSelection = false;
            listView3.LabelWrap = false;
            listView3.Location = new Point(0, 0);
            listView3.MultiSelect = false;
            listView3.Name = "listView3";
            listView3.Size = new Size(551, 171);
            listView3.TabIndex = 2;
            listView3.UseCompatibleStateImageBehavior = false;
            listView3.View = View.Details;
            listView3.ItemChecked += new ItemCheckedEventHandler(listView3_ItemChecked);
            listView3.SelectedIndexChanged += new EventHandler(listView3_SelectedIndexChanged);
            // 
            // columnHeader15
            // 
            columnHeader15.Text = "診療日";
            columnHeader15.Width = 100;
            // 
            // columnHeader16
            // 
            columnHeader16.Text = "透析";
            columnHeader16.Width = 80;
            // 
            // columnHeader17
            // 
            columnHeader17.Text = "食事";
            columnHeader17.Width = 80;
            // 
            // columnHeader18
            // 
            columnHeader18.Text = "妊娠週数";
            columnHeader18.Width = 80;
            // 
            // columnHeader19
            // 
            columnHeader19.Text = "検査場所";
            columnHeader19.Width = 80;
            // 
            // columnHeader8
            // 
            columnHeader8.Text = "依頼ID";
            columnHeader8.Width = 0;
            // 
            // columnHeader9
            // 
            columnHeader9.Text = "編集済依頼ID";
            columnHeader9.Width = 0;
            // 
            // tabPage8
            // 
            tabPage8.Controls.Add(panel9);
            tabPage8.Location = new Point(4, 34);
            tabPage8.Name = "tabPage8";
            tabPage8.Size = new Size(554, 586);
            tabPage8.TabIndex = 8;
            tabPage8.Text = "禁忌";
            tabPage8.UseVisualStyleBackColor = true;
            // 
            // panel9
            // 
            panel9.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel9.AutoScroll = true;
            panel9.AutoScrollMinSize = new Size(0, 580);
            panel9.Controls.Add(groupBox4);
            panel9.Controls.Add(groupBox5);
            panel9.Controls.Add(groupBox1);
            panel9.Location = new Point(0, 0);
            panel9.Name = "panel9";
            panel9.Size = new Size(555, 590);
            panel9.TabIndex = 23;
            // 
            // groupBox4
            // 
            groupBox4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox4.Controls.Add(textBox8);
            groupBox4.Controls.Add(textBox7);
            groupBox4.Controls.Add(textBox6);
            groupBox4.Controls.Add(textBox5);
            groupBox4.Controls.Add(textBox4);
            groupBox4.Controls.Add(textBox3);
            groupBox4.Controls.Add(textBox2);
            groupBox4.Controls.Add(textBox1);
            groupBox4.Controls.Add(checkBox4);
            groupBox4.Controls.Add(checkBox3);
            groupBox4.Controls.Add(checkBox2);
            groupBox4.Controls.Add(checkBox1);
            groupBox4.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
            groupBox4.Location = new Point(10, 9);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(531, 262);
            groupBox4.TabIndex = 35;
            groupBox4.TabStop = false;
            groupBox4.Text = "患者禁忌情報";
            // 
            // textBox8
            // 
            textBox8.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox8.ImeMode = ImeMode.Hiragana;
            textBox8.Location = new Point(111, 222);
            textBox8.Name = "textBox8";
            textBox8.ReadOnly = true;
            textBox8.Size = new Size(395, 22);
            textBox8.TabIndex = 22;
            textBox8.Click += new EventHandler(textBox8_Click);
            textBox8.ReadOnlyChanged += new EventHandler(textBox8_ReadOnlyChanged);
            textBox8.KeyDown += new KeyEventHandler(textBox8_KeyDown);
            textBox8.Leave += new EventHandler(textBox8_Leave);
            // 
            // textBox7
            // 
            textBox7.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox7.ImeMode = ImeMode.Hiragana;
            textBox7.Location = new Point(111, 192);
            textBox7.Name = "textBox7";
            textBox7.ReadOnly = true;
            textBox7.Size = new Size(395, 22);
            textBox7.TabIndex = 21;
            textBox7.Click += new EventHandler(textBox7_Click);
            textBox7.ReadOnlyChanged += new EventHandler(textBox7_ReadOnlyChanged);
            textBox7.KeyDown += new KeyEventHandler(textBox7_KeyDown);
            textBox7.Leave += new EventHandler(textBox7_Leave);
            // 
            // textBox6
            // 
            textBox6.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox6.ImeMode = ImeMode.Hiragana;
            textBox6.Location = new Point(111, 164);
            textBox6.Name = "textBox6";
            textBox6.ReadOnly = true;
            textBox6.Size = new Size(395, 22);
            textBox6.TabIndex = 20;
            textBox6.Click += new EventHandler(textBox6_Click);
            textBox6.ReadOnlyChanged += new EventHandler(textBox6_ReadOnlyChanged);
            textBox6.KeyDown += new KeyEventHandler(textBox6_KeyDown);
            textBox6.Leave += new EventHandler(textBox6_Leave);
            // 
            // textBox5
            // 
            textBox5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox5.ImeMode = ImeMode.Hiragana;
            textBox5.Location = new Point(111, 136);
            textBox5.Name = "textBox5";
            textBox5.ReadOnly = true;
            textBox5.Size = new Size(395, 22);
            textBox5.TabIndex = 19;
            textBox5.Click += new EventHandler(textBox5_Click);
            textBox5.ReadOnlyChanged += new EventHandler(textBox5_ReadOnlyChanged);
            textBox5.KeyDown += new KeyEventHandler(textBox5_KeyDown);
            textBox5.Leave += new EventHandler(textBox5_Leave);
            // 
            // textBox4
            // 
            textBox4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox4.ImeMode = ImeMode.Hiragana;
            textBox4.Location = new Point(111, 108);
            textBox4.Name = "textBox4";
            textBox4.ReadOnly = true;
            textBox4.Size = new Size(395, 22);
            textBox4.TabIndex = 18;
            textBox4.Click += new EventHandler(textBox4_Click);
            textBox4.ReadOnlyChanged += new EventHandler(textBox4_ReadOnlyChanged);
            textBox4.KeyDown += new KeyEventHandler(textBox4_KeyDown);
            textBox4.Leave += new EventHandler(textBox4_Leave);
            // 
            // textBox3
            // 
            textBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox3.ImeMode = ImeMode.Hiragana;
            textBox3.Location = new Point(111, 80);
            textBox3.Name = "textBox3";
            textBox3.ReadOnly = true;
            textBox3.Size = new Size(395, 22);
            textBox3.TabIndex = 17;
            textBox3.Click += new EventHandler(textBox3_Click);
            textBox3.ReadOnlyChanged += new EventHandler(textBox3_ReadOnlyChanged);
            textBox3.KeyDown += new KeyEventHandler(textBox3_KeyDown);
            textBox3.Leave += new EventHandler(textBox3_Leave);
            // 
            // textBox2
            // 
            textBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox2.ImeMode = ImeMode.Hiragana;
            textBox2.Location = new Point(111, 52);
            textBox2.Name = "textBox2";
            textBox2.ReadOnly = true;
            textBox2.Size = new Size(395, 22);
            textBox2.TabIndex = 16;
            textBox2.Click += new EventHandler(textBox2_Click);
            textBox2.ReadOnlyChanged += new EventHandler(textBox2_ReadOnlyChanged);
            textBox2.KeyDown += new KeyEventHandler(textBox2_KeyDown);
            textBox2.Leave += new EventHandler(textBox2_Leave);
            // 
            // textBox1
            // 
            textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox1.ImeMode = ImeMode.Hiragana;
            textBox1.Location = new Point(111, 24);
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.Size = new Size(395, 22);
            textBox1.TabIndex = 15;
            textBox1.Click += new EventHandler(textBox1_Click);
            textBox1.ReadOnlyChanged += new EventHandler(textBox1_ReadOnlyChanged);
            textBox1.KeyDown += new KeyEventHandler(textBox1_KeyDown);
            textBox1.Leave += new EventHandler(textBox1_Leave);
            // 
            // checkBox4
            // 
            checkBox4.AutoSize = true;
            checkBox4.Location = new Point(14, 195);
            checkBox4.Name = "checkBox4";
            checkBox4.Size = new Size(68, 19);
            checkBox4.TabIndex = 14;
            checkBox4.Text = "コメント";
            checkBox4.UseVisualStyleBackColor = true;
            checkBox4.CheckedChanged += new EventHandler(checkBox4_CheckedChanged);
            // 
            // checkBox3
            // 
            checkBox3.AutoSize = true;
            checkBox3.Location = new Point(11, 138);
            checkBox3.Name = "checkBox3";
            checkBox3.Size = new Size(71, 19);
            checkBox3.TabIndex = 13;
            checkBox3.Text = "感染症";
            checkBox3.UseVisualStyleBackColor = true;
            checkBox3.CheckedChanged += new EventHandler(checkBox3_CheckedChanged);
            // 
            // checkBox2
            // 
            checkBox2.AutoSize = true;
            checkBox2.Location = new Point(11, 82);
            checkBox2.Name = "checkBox2";
            checkBox2.Size = new Size(84, 19);
            checkBox2.TabIndex = 12;
            checkBox2.Text = "アレルギー";
            checkBox2.UseVisualStyleBackColor = true;
            checkBox2.CheckedChanged += new EventHandler(checkBox2_CheckedChanged);
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Location = new Point(11, 26);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(56, 19);
            checkBox1.TabIndex = 11;
            checkBox1.Text = "禁忌";
            checkBox1.UseVisualStyleBackColor = true;
            checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);
            // 
            // groupBox5
            // 
            groupBox5.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox5.Controls.Add(listView11);
            groupBox5.Location = new Point(10, 458);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new Size(531, 123);
            groupBox5.TabIndex = 37;
            groupBox5.TabStop = false;
            groupBox5.Text = "ORCA禁忌薬剤";
            // 
            // listView11
            // 
            listView11.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView11.CheckBoxes = true;
            listView11.Columns.AddRange(new ColumnHeader[] {
                columnHeader34,
                columnHeader38,
                columnHeader39});
            listView11.FullRowSelect = true;
            listView11.GridLines = true;
            listView11.Location = new Point(11, 28);
            listView11.Name = "listView11";
            listView11.Size = new Size(498, 82);
            listView11.TabIndex = 0;
            listView11.UseCompatibleStateImageBehavior = false;
            listView11.View = View.Details;
            listView11.ItemChecked += new ItemCheckedEventHandler(listView11_ItemChecked);
            listView11.Resize += new EventHandler(listView11_Resize);
            // 
            // columnHeader34
            // 
            columnHeader34.Text = "薬剤名";
            columnHeader34.Width = 300;
            // 
            // columnHeader38
            // 
            columnHeader38.Text = "有効終了日";
            columnHeader38.Width = 90;
            // 
            // columnHeader39
            // 
            columnHeader39.Text = "禁忌開始";
            columnHeader39.Width = 90;
            // 
            // groupBox1
            // 
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.Controls.Add(textBox12);
            groupBox1.Controls.Add(textBox13);
            groupBox1.Controls.Add(textBox11);
            groupBox1.Controls.Add(textBox10);
            groupBox1.Controls.Add(textBox9);
            groupBox1.Controls.Add(checkBox5);
            groupBox1.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
            groupBox1.Location = new Point(10, 277);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(531, 175);
            groupBox1.TabIndex = 36;
            groupBox1.TabStop = false;
            groupBox1.Text = "フリー入力";
            // 
            // textBox12
            // 
            textBox12.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox12.ImeMode = ImeMode.Hiragana;
            textBox12.Location = new Point(111, 108);
            textBox12.Name = "textBox12";
            textBox12.ReadOnly = true;
            textBox12.Size = new Size(398, 22);
            textBox12.TabIndex = 19;
            textBox12.Click += new EventHandler(textBox12_Click);
            textBox12.ReadOnlyChanged += new EventHandler(textBox12_ReadOnlyChanged);
            textBox12.KeyDown += new KeyEventHandler(textBox12_KeyDown);
            textBox12.Leave += new EventHandler(textBox12_Leave);
            // 
            // textBox13
            // 
            textBox13.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox13.ImeMode = ImeMode.Hiragana;
            textBox13.Location = new Point(111, 136);
            textBox13.Name = "textBox13";
            textBox13.ReadOnly = true;
            textBox13.Size = new Size(398, 22);
            textBox13.TabIndex = 18;
            textBox13.Click += new EventHandler(textBox13_Click);
            textBox13.ReadOnlyChanged += new EventHandler(textBox13_ReadOnlyChanged);
            textBox13.KeyDown += new KeyEventHandler(textBox13_KeyDown);
            textBox13.Leave += new EventHandler(textBox13_Leave);
            // 
            // textBox11
            // 
            textBox11.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox11.ImeMode = ImeMode.Hiragana;
            textBox11.Location = new Point(111, 80);
            textBox11.Name = "textBox11";
            textBox11.ReadOnly = true;
            textBox11.Size = new Size(398, 22);
            textBox11.TabIndex = 17;
            textBox11.Click += new EventHandler(textBox11_Click);
            textBox11.ReadOnlyChanged += new EventHandler(textBox11_ReadOnlyChanged);
            textBox11.KeyDown += new KeyEventHandler(textBox11_KeyDown);
            textBox11.Leave += new EventHandler(textBox11_Leave);
            // 
            // textBox10
            // 
            textBox10.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox10.ImeMode = ImeMode.Hiragana;
            textBox10.Location = new Point(111, 52);
            textBox10.Name = "textBox10";
            textBox10.ReadOnly = true;
            textBox10.Size = new Size(398, 22);
            textBox10.TabIndex = 16;
            textBox10.Click += new EventHandler(textBox10_Click);
            textBox10.ReadOnlyChanged += new EventHandler(textBox10_ReadOnlyChanged);
            textBox10.KeyDown += new KeyEventHandler(textBox10_KeyDown);
            textBox10.Leave += new EventHandler(textBox10_Leave);
            // 
            // textBox9
            // 
            textBox9.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox9.ImeMode = ImeMode.Hiragana;
            textBox9.Location = new Point(111, 24);
            textBox9.Name = "textBox9";
            textBox9.ReadOnly = true;
            textBox9.Size = new Size(398, 22);
            textBox9.TabIndex = 15;
            textBox9.Click += new EventHandler(textBox9_Click);
            textBox9.ReadOnlyChanged += new EventHandler(textBox9_ReadOnlyChanged);
            textBox9.KeyDown += new KeyEventHandler(textBox9_KeyDown);
            textBox9.Leave += new EventHandler(textBox9_Leave);
            // 
            // checkBox5
            // 
            checkBox5.AutoSize = true;
            checkBox5.Location = new Point(11, 26);
            checkBox5.Name = "checkBox5";
            checkBox5.Size = new Size(87, 19);
            checkBox5.TabIndex = 11;
            checkBox5.Text = "フリー入力";
            checkBox5.UseVisualStyleBackColor = true;
            checkBox5.CheckedChanged += new EventHandler(checkBox5_CheckedChanged);
            // 
            // tabPage7
            // 
            tabPage7.Controls.Add(button28);
            tabPage7.Controls.Add(button13);
            tabPage7.Controls.Add(button12);
            tabPage7.Controls.Add(listView2);
            tabPage7.Location = new Point(4, 34);
            tabPage7.Margin = new Padding(2);
            tabPage7.Name = "tabPage7";
            tabPage7.Size = new Size(554, 586);
            tabPage7.TabIndex = 7;
            tabPage7.Text = "バイタル";
            tabPage7.UseVisualStyleBackColor = true;
            // 
            // button28
            // 
            button28.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button28.Location = new Point(358, 554);
            button28.Margin = new Padding(2);
            button28.Name = "button28";
            button28.Size = new Size(93, 30);
            button28.TabIndex = 5;
            button28.Text = "更新";
            button28.UseVisualStyleBackColor = true;
            button28.Click += new EventHandler(button28_Click);
            // 
            // button13
            // 
            button13.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button13.Location = new Point(2, 554);
            button13.Margin = new Padding(2);
            button13.Name = "button13";
            button13.Size = new Size(93, 30);
            button13.TabIndex = 4;
            button13.Text = "削除";
            button13.UseVisualStyleBackColor = true;
            button13.Click += new EventHandler(button13_Click);
            // 
            // button12
            // 
            button12.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button12.Location = new Point(455, 554);
            button12.Margin = new Padding(2);
            button12.Name = "button12";
            button12.Size = new Size(93, 30);
            button12.TabIndex = 6;
            button12.Text = "追加";
            button12.UseVisualStyleBackColor = true;
            button12.Click += new EventHandler(button12_Click);
            // 
            // listView2
            // 
            listView2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView2.CheckBoxes = true;
            listView2.Columns.AddRange(new ColumnHeader[] {
                columnHeader29,
                columnHeader10,
                columnHeader11,
                columnHeader12,
                columnHeader13,
                columnHeader24,
                columnHeader25,
                columnHeader26,
                columnHeader27,
                columnHeader28});
            listView2.FullRowSelect = true;
            listView2.Location = new Point(2, 3);
            listView2.Name = "listView2";
            listView2.Size = new Size(546, 548);
            listView2.TabIndex = 3;
            listView2.UseCompatibleStateImageBehavior = false;
            listView2.View = View.Details;
            listView2.ItemCheck += new ItemCheckEventHandler(listView2_ItemCheck);
            listView2.SelectedIndexChanged += new EventHandler(listView2_SelectedIndexChanged);
            listView2.MouseDown += new MouseEventHandler(listView2_MouseDown);
            // 
            // columnHeader29
            // 
            columnHeader29.Text = "";
            columnHeader29.Width = 25;
            // 
            // columnHeader10
            // 
            columnHeader10.Text = "測定日時";
            columnHeader10.Width = 140;
            // 
            // columnHeader11
            // 
            columnHeader11.Text = "身長";
            columnHeader11.TextAlign = HorizontalAlignment.Right;
            columnHeader11.Width = 80;
            // 
            // columnHeader12
            // 
            columnHeader12.Text = "体重";
            columnHeader12.TextAlign = HorizontalAlignment.Right;
            columnHeader12.Width = 80;
            // 
            // columnHeader13
            // 
            columnHeader13.Text = "BMI";
            columnHeader13.TextAlign = HorizontalAlignment.Right;
            columnHeader13.Width = 50;
            // 
            // columnHeader24
            // 
            columnHeader24.Text = "腹囲";
            columnHeader24.TextAlign = HorizontalAlignment.Right;
            columnHeader24.Width = 80;
            // 
            // columnHeader25
            // 
            columnHeader25.Text = "血圧H/L";
            columnHeader25.TextAlign = HorizontalAlignment.Right;
            columnHeader25.Width = 80;
            // 
            // columnHeader26
            // 
            columnHeader26.Text = "体温";
            columnHeader26.TextAlign = HorizontalAlignment.Right;
            columnHeader26.Width = 70;
            // 
            // columnHeader27
            // 
            columnHeader27.Text = "喫煙";
            columnHeader27.Width = 120;
            // 
            // columnHeader28
            // 
            columnHeader28.Text = "SPO2";
            columnHeader28.TextAlign = HorizontalAlignment.Right;
            columnHeader28.Width = 70;
            // 
            // tabPage6
            // 
            tabPage6.Controls.Add(button27);
            tabPage6.Controls.Add(listView6);
            tabPage6.Controls.Add(button15);
            tabPage6.Location = new Point(4, 34);
            tabPage6.Margin = new Padding(2);
            tabPage6.Name = "tabPage6";
            tabPage6.Size = new Size(554, 586);
            tabPage6.TabIndex = 5;
            tabPage6.Text = "定型";
            tabPage6.UseVisualStyleBackColor = true;
            // 
            // button27
            // 
            button27.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button27.Location = new Point(2, 553);
            button27.Margin = new Padding(2);
            button27.Name = "button27";
            button27.Size = new Size(123, 30);
            button27.TabIndex = 7;
            button27.Text = "ORCAから取得";
            button27.UseVisualStyleBackColor = true;
            button27.Visible = false;
            button27.Click += new EventHandler(button27_Click);
            // 
            // listView6
            // 
            listView6.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView6.Columns.AddRange(new ColumnHeader[] {
                columnHeader30,
                columnHeader14});
            listView6.FullRowSelect = true;
            listView6.GridLines = true;
            listView6.HeaderStyle = ColumnHeaderStyle.None;
            listView6.Location = new Point(2, 2);
            listView6.MultiSelect = false;
            listView6.Name = "listView6";
            listView6.ShowItemToolTips = true;
            listView6.Size = new Size(549, 547);
            listView6.TabIndex = 6;
            listView6.UseCompatibleStateImageBehavior = false;
            listView6.View = View.Details;
            listView6.SelectedIndexChanged += new EventHandler(listView6_SelectedIndexChanged);
            listView6.MouseDown += new MouseEventHandler(listView6_MouseDown);
            listView6.MouseLeave += new EventHandler(listView6_MouseLeave);
            listView6.MouseHover += new EventHandler(listView6_MouseHover);
            listView6.Resize += new EventHandler(listView6_Resize);
            // 
            // columnHeader30
            // 
            columnHeader30.Text = "";
            columnHeader30.Width = 400;
            // 
            // columnHeader14
            // 
            columnHeader14.Text = "";
            columnHeader14.Width = 0;
            // 
            // button15
            // 
            button15.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button15.Location = new Point(459, 553);
            button15.Margin = new Padding(2);
            button15.Name = "button15";
            button15.Size = new Size(93, 30);
            button15.TabIndex = 5;
            button15.Text = "編集";
            button15.UseVisualStyleBackColor = true;
            button15.Click += new EventHandler(button15_Click);
            // 
            // tabPage10
            // 
            tabPage10.Controls.Add(panel2);
            tabPage10.Location = new Point(4, 34);
            tabPage10.Name = "tabPage10";
            tabPage10.Size = new Size(554, 586);
            tabPage10.TabIndex = 10;
            tabPage10.Text = "メモ１";
            tabPage10.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            panel2.Controls.Add(listView7);
            panel2.Controls.Add(label12);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(554, 586);
            panel2.TabIndex = 9;
            // 
            // listView7
            // 
            listView7.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView7.Columns.AddRange(new ColumnHeader[] {
                columnHeader36,
                columnHeader37});
            listView7.FullRowSelect = true;
            listView7.HideSelection = false;
            listView7.Location = new Point(3, 26);
            listView7.Name = "listView7";
            listView7.Size = new Size(548, 557);
            listView7.TabIndex = 7;
            listView7.UseCompatibleStateImageBehavior = false;
            listView7.View = View.Details;
            listView7.Click += new EventHandler(listView7_Click);
            // 
            // columnHeader36
            // 
            columnHeader36.Text = "登録日";
            columnHeader36.Width = 100;
            // 
            // columnHeader37
            // 
            columnHeader37.Text = "内容";
            columnHeader37.Width = 290;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(3, 8);
            label12.Name = "label12";
            label12.Size = new Size(36, 15);
            label12.TabIndex = 6;
            label12.Text = "メモ1";
            // 
            // tabPage11
            // 
            tabPage11.Controls.Add(panel3);
            tabPage11.Location = new Point(4, 34);
            tabPage11.Name = "tabPage11";
            tabPage11.Size = new Size(554, 586);
            tabPage11.TabIndex = 11;
            tabPage11.Text = "メモ2";
            tabPage11.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            panel3.Controls.Add(label13);
            panel3.Controls.Add(listView8);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 0);
            panel3.Name = "panel3";
            panel3.Size = new Size(554, 586);
            panel3.TabIndex = 10;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new Point(3, 9);
            label13.Name = "label13";
            label13.Size = new Size(38, 15);
            label13.TabIndex = 6;
            label13.Text = "メモ２";
            // 
            // listView8
            // 
            listView8.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView8.Columns.AddRange(new ColumnHeader[] {
                columnHeader32,
                columnHeader33});
            listView8.FullRowSelect = true;
            listView8.HideSelection = false;
            listView8.Location = new Point(3, 27);
            listView8.Name = "listView8";
            listView8.Size = new Size(548, 556);
            listView8.TabIndex = 7;
            listView8.UseCompatibleStateImageBehavior = false;
            listView8.View = View.Details;
            listView8.Click += new EventHandler(listView8_Click);
            // 
            // columnHeader32
            // 
            columnHeader32.Text = "登録日";
            columnHeader32.Width = 100;
            // 
            // columnHeader33
            // 
            columnHeader33.Text = "内容";
            columnHeader33.Width = 290;
            // 
            // tabPage13
            // 
            tabPage13.Controls.Add(panel4);
            tabPage13.Location = new Point(4, 34);
            tabPage13.Name = "tabPage13";
            tabPage13.Size = new Size(554, 586);
            tabPage13.TabIndex = 13;
            tabPage13.Text = "データ出力";
            tabPage13.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            panel4.Controls.Add(listBox2);
            panel4.Controls.Add(button20);
            panel4.Controls.Add(button25);
            panel4.Controls.Add(label16);
            panel4.Controls.Add(panel5);
            panel4.Controls.Add(button9);
            panel4.Controls.Add(label1);
            panel4.Controls.Add(button19);
            panel4.Controls.Add(textBox15);
            panel4.Controls.Add(button21);
            panel4.Controls.Add(button22);
            panel4.Controls.Add(button23);
            panel4.Controls.Add(button24);
            panel4.Dock = DockStyle.Fill;
            panel4.Location = new Point(0, 0);
            panel4.Name = "panel4";
            panel4.Size = new Size(554, 586);
            panel4.TabIndex = 0;
            // 
            // listBox2
            // 
            listBox2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            listBox2.FormattingEnabled = true;
            listBox2.ItemHeight = 15;
            listBox2.Location = new Point(489, 261);
            listBox2.Name = "listBox2";
            listBox2.Size = new Size(60, 154);
            listBox2.TabIndex = 27;
            listBox2.Visible = false;
            // 
            // button20
            // 
            button20.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button20.Location = new Point(489, 82);
            button20.Name = "button20";
            button20.Size = new Size(60, 55);
            button20.TabIndex = 26;
            button20.Text = " ▼";
            button20.UseVisualStyleBackColor = true;
            button20.Click += new EventHandler(button20_Click);
            // 
            // button25
            // 
            button25.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button25.Location = new Point(489, 21);
            button25.Name = "button25";
            button25.Size = new Size(60, 55);
            button25.TabIndex = 25;
            button25.Text = " ▲";
            button25.UseVisualStyleBackColor = true;
            button25.Click += new EventHandler(button25_Click);
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new Point(9, 3);
            label16.Margin = new Padding(4, 0, 4, 0);
            label16.Name = "label16";
            label16.Size = new Size(100, 15);
            label16.TabIndex = 24;
            label16.Text = "フォーマット選択";
            // 
            // panel5
            // 
            panel5.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel5.Controls.Add(panel6);
            panel5.Controls.Add(splitter2);
            panel5.Controls.Add(listBox1);
            panel5.Location = new Point(4, 21);
            panel5.Name = "panel5";
            panel5.Size = new Size(481, 467);
            panel5.TabIndex = 23;
            // 
            // panel6
            // 
            panel6.Controls.Add(label2);
            panel6.Controls.Add(textBox16);
            panel6.Dock = DockStyle.Fill;
            panel6.Location = new Point(0, 232);
            panel6.Name = "panel6";
            panel6.Size = new Size(481, 235);
            panel6.TabIndex = 11;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(3, 3);
            label2.Name = "label2";
            label2.Size = new Size(130, 15);
            label2.TabIndex = 9;
            label2.Text = "選択フォーマット情報";
            // 
            // textBox16
            // 
            textBox16.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBox16.BackColor = Color.White;
            textBox16.Location = new Point(0, 22);
            textBox16.Multiline = true;
            textBox16.Name = "textBox16";
            textBox16.ReadOnly = true;
            textBox16.ScrollBars = ScrollBars.Vertical;
            textBox16.Size = new Size(481, 213);
            textBox16.TabIndex = 1;
            // 
            // splitter2
            // 
            splitter2.Dock = DockStyle.Top;
            splitter2.Location = new Point(0, 229);
            splitter2.Name = "splitter2";
            splitter2.Size = new Size(481, 3);
            splitter2.TabIndex = 2;
            splitter2.TabStop = false;
            // 
            // listBox1
            // 
            listBox1.Dock = DockStyle.Top;
            listBox1.FormattingEnabled = true;
            listBox1.ItemHeight = 15;
            listBox1.Location = new Point(0, 0);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(481, 229);
            listBox1.TabIndex = 0;
            listBox1.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);
            // 
            // button9
            // 
            button9.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button9.Location = new Point(502, 554);
            button9.Name = "button9";
            button9.Size = new Size(48, 27);
            button9.TabIndex = 20;
            button9.Text = "参照";
            button9.UseVisualStyleBackColor = true;
            button9.Click += new EventHandler(button9_Click);
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label1.AutoSize = true;
            label1.Location = new Point(84, 541);
            label1.Name = "label1";
            label1.Size = new Size(123, 15);
            label1.TabIndex = 22;
            label1.Text = "CSV出力先フォルダ";
            // 
            // button19
            // 
            button19.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button19.Location = new Point(165, 494);
            button19.Name = "button19";
            button19.Size = new Size(75, 41);
            button19.TabIndex = 16;
            button19.Text = "参照\r\n作成";
            button19.UseVisualStyleBackColor = true;
            button19.Click += new EventHandler(button19_Click);
            // 
            // textBox15
            // 
            textBox15.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBox15.Location = new Point(84, 557);
            textBox15.Name = "textBox15";
            textBox15.Size = new Size(413, 22);
            textBox15.TabIndex = 19;
            // 
            // button21
            // 
            button21.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button21.Location = new Point(5, 540);
            button21.Name = "button21";
            button21.Size = new Size(74, 41);
            button21.TabIndex = 18;
            button21.Text = "出力";
            button21.UseVisualStyleBackColor = true;
            button21.Click += new EventHandler(button21_Click);
            // 
            // button22
            // 
            button22.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button22.Location = new Point(246, 494);
            button22.Name = "button22";
            button22.Size = new Size(75, 41);
            button22.TabIndex = 17;
            button22.Text = "削除";
            button22.UseVisualStyleBackColor = true;
            button22.Click += new EventHandler(button22_Click);
            // 
            // button23
            // 
            button23.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button23.Location = new Point(84, 494);
            button23.Name = "button23";
            button23.Size = new Size(75, 41);
            button23.TabIndex = 15;
            button23.Text = "編集";
            button23.UseVisualStyleBackColor = true;
            button23.Click += new EventHandler(button23_Click);
            // 
            // button24
            // 
            button24.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button24.Location = new Point(4, 494);
            button24.Name = "button24";
            button24.Size = new Size(75, 41);
            button24.TabIndex = 14;
            button24.Text = "追加";
            button24.UseVisualStyleBackColor = true;
            button24.Click += new EventHandler(button24_Click);
            // 
            // button1
            // 
            button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button1.Location = new Point(469, 631);
            button1.Margin = new Padding(2);
            button1.Name = "button1";
            button1.Size = new Size(95, 40);
            button1.TabIndex = 29;
            button1.Text = "戻る";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            // 
            // button2
            // 
            button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button2.Location = new Point(370, 631);
            button2.Margin = new Padding(2);
            button2.Name = "button2";
            button2.Size = new Size(95, 40);
            button2.TabIndex = 31;
            button2.Text = "自動作成";
            button2.UseVisualStyleBackColor = true;
            button2.Visible = false;
            button2.Click += new EventHandler(button2_Click);
            // 
            // button11
            // 
            button11.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button11.Location = new Point(6, 631);
            button11.Margin = new Padding(2);
            button11.Name = "button11";
            button11.Size = new Size(125, 40);
            button11.TabIndex = 33;
            button11.Text = "データ出力に切り替え";
            button11.UseVisualStyleBackColor = true;
            button11.Visible = false;
            button11.Click += new EventHandler(button11_Click);
            // 
            // LblMes
            // 
            LblMes.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            LblMes.AutoSize = true;
            LblMes.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            LblMes.ForeColor = Color.Red;
            LblMes.Location = new Point(141, 646);
            LblMes.Name = "LblMes";
            LblMes.Size = new Size(0, 16);
            LblMes.TabIndex = 34;
            // 
            // tmByomei
            // 
            tmByomei.Interval = 200;
            tmByomei.Tick += new EventHandler(tmByomei_Tick);
            // 
            // tmSinryo
            // 
            tmSinryo.Interval = 200;
            tmSinryo.Tick += new EventHandler(tmSinryo_Tick);
            // 
            // tmYakureki
            // 
            tmYakureki.Interval = 200;
            tmYakureki.Tick += new EventHandler(tmYakureki_Tick);
            // 
            // tmKensareki
            // 
            tmKensareki.Interval = 200;
            tmKensareki.Tick += new EventHandler(tmKensareki_Tick);
            // 
            // tmChusya
            // 
            tmChusya.Interval = 200;
            tmChusya.Tick += new EventHandler(tmChusya_Tick);
            // 
            // tmMemo
            // 
            tmMemo.Interval = 200;
            tmMemo.Tick += new EventHandler(tmMemo_Tick);
            // 
            // tmKinkiYakuzai
            // 
            tmKinkiYakuzai.Interval = 200;
            tmKinkiYakuzai.Tick += new EventHandler(tmKinkiYakuzai_Tick);
            // 
            // Form3
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(255, 255, 192);
            this.ClientSize = new Size(566, 678);
            this.Controls.Add(LblMes);
            this.Controls.Add(button11);
            this.Controls.Add(button1);
            this.Controls.Add(tabControl1);
            this.Controls.Add(button2);
            this.KeyPreview = true;
            this.Margin = new Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(460, 400);
            this.Name = "Form3";
            this.ShowInTaskbar = false;
            this.Text = "診療情報";
            this.FormClosed += new FormClosedEventHandler(Form3_FormClosed);
            this.Load += new EventHandler(Form3_Load);
            this.ResizeEnd += new EventHandler(Form3_ResizeEnd);
            this.KeyDown += new KeyEventHandler(Form3_KeyDown);
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox2.ResumeLayout(false);
            panel8.ResumeLayout(false);
            panel7.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            tabPage5.ResumeLayout(false);
            ((ISupportInitialize)dataGridView1).EndInit();
            tabPage3.ResumeLayout(false);
            ((ISupportInitialize)dataGridView2).EndInit();
            tabPage9.ResumeLayout(false);
            ((ISupportInitialize)dataGridView3).EndInit();
            tabPage12.ResumeLayout(false);
            ((ISupportInitialize)dataGridView4).EndInit();
            tabPage4.ResumeLayout(false);
            panel1.ResumeLayout(false);
            tabPage8.ResumeLayout(false);
            panel9.ResumeLayout(false);
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            tabPage7.ResumeLayout(false);
            tabPage6.ResumeLayout(false);
            tabPage10.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            tabPage11.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            tabPage13.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panel5.ResumeLayout(false);
            panel6.ResumeLayout(false);
            panel6.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
