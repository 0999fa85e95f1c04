namespace DocCreate
{
    partial class Form1
    {
        /// <summary>
        /// 必要なデザイナー変数です。（Dispose は Form1.GridAndKanaWhere.cs）
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ファイルFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ログアウトLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.リストアRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.終了XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ORCAOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oRCA接続設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ORCAデータ一括取得ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ORCAデータ取込常駐OToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.日レセマスタからの取り込みToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.マスタCSVからの取り込みToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.検査マスタ取り込みToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.取込IToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.検査取込ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.検査取込フォーマット編集EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.頭書き取込HToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.頭書き取込フォーマット編集CToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.レセプトデータ取込RToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.紹介先取込ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.データDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.患者情報の修正ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.データ編集EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.紹介先情報DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.定型文FToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSV出力テンプレートTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.設定SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.アプリケーション設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.自院情報設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.出力方式ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.データ出力設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pDF設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.アーカイブ設定ZToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ランチャー設定LToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ネットワーク設定NToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.バックアップ設定BToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ラベル印刷設定RToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.転記設定CToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帳票作成後処理設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.患者一覧編集KToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.hL7準拠出力ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ユーザーUToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.パスワード変更ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ユーザー管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.dB初期化IToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ヘルプHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.バージョン情報AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.更新をチェックUToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.起動時に更新チェックをおこなうToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button4 = new System.Windows.Forms.Button();
            this.button12 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.button15 = new System.Windows.Forms.Button();
            this.button16 = new System.Windows.Forms.Button();
            this.button17 = new System.Windows.Forms.Button();
            this.button18 = new System.Windows.Forms.Button();
            this.button19 = new System.Windows.Forms.Button();
            this.button20 = new System.Windows.Forms.Button();
            this.button14 = new System.Windows.Forms.Button();
            this.kobutton1 = new System.Windows.Forms.Button();
            this.kobutton2 = new System.Windows.Forms.Button();
            this.kobutton3 = new System.Windows.Forms.Button();
            this.kobutton4 = new System.Windows.Forms.Button();
            this.kobutton5 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.button2 = new System.Windows.Forms.Button();
            this.button21 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.button13 = new System.Windows.Forms.Button();
            this.button23 = new System.Windows.Forms.Button();
            this.button22 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルFToolStripMenuItem,
            this.ORCAOToolStripMenuItem,
            this.取込IToolStripMenuItem,
            this.データDToolStripMenuItem,
            this.設定SToolStripMenuItem,
            this.ユーザーUToolStripMenuItem,
            this.ヘルプHToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // ファイルFToolStripMenuItem
            // 
            this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ログアウトLToolStripMenuItem,
            this.リストアRToolStripMenuItem,
            this.toolStripSeparator1,
            this.終了XToolStripMenuItem});
            this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
            this.ファイルFToolStripMenuItem.Text = "ファイル(&F)";
            // 
            // ログアウトLToolStripMenuItem
            // 
            this.ログアウトLToolStripMenuItem.Name = "ログアウトLToolStripMenuItem";
            this.ログアウトLToolStripMenuItem.Text = "ログアウト(&L)";
            this.ログアウトLToolStripMenuItem.Click += new System.EventHandler(this.ログアウトLToolStripMenuItem_Click);
            // 
            // リストアRToolStripMenuItem
            // 
            this.リストアRToolStripMenuItem.Name = "リストアRToolStripMenuItem";
            this.リストアRToolStripMenuItem.Text = "リストア(&R)";
            this.リストアRToolStripMenuItem.Click += new System.EventHandler(this.リストアRToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // 終了XToolStripMenuItem
            // 
            this.終了XToolStripMenuItem.Name = "終了XToolStripMenuItem";
            this.終了XToolStripMenuItem.Text = "終了(&X)";
            this.終了XToolStripMenuItem.Click += new System.EventHandler(this.終了XToolStripMenuItem_Click);
            // 
            // ORCAOToolStripMenuItem
            // 
            this.ORCAOToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.oRCA接続設定ToolStripMenuItem,
            this.ORCAデータ一括取得ToolStripMenuItem,
            this.ORCAデータ取込常駐OToolStripMenuItem,
            this.toolStripSeparator2,
            this.日レセマスタからの取り込みToolStripMenuItem,
            this.マスタCSVからの取り込みToolStripMenuItem,
            this.検査マスタ取り込みToolStripMenuItem});
            this.ORCAOToolStripMenuItem.Name = "ORCAOToolStripMenuItem";
            this.ORCAOToolStripMenuItem.Text = "ORCA(&O)";
            // 
            // oRCA接続設定ToolStripMenuItem
            // 
            this.oRCA接続設定ToolStripMenuItem.Name = "oRCA接続設定ToolStripMenuItem";
            this.oRCA接続設定ToolStripMenuItem.Text = "ORCA接続設定";
            this.oRCA接続設定ToolStripMenuItem.Click += new System.EventHandler(this.oRCA接続設定ToolStripMenuItem_Click);
            // 
            // ORCAデータ一括取得ToolStripMenuItem
            // 
            this.ORCAデータ一括取得ToolStripMenuItem.Name = "ORCAデータ一括取得ToolStripMenuItem";
            this.ORCAデータ一括取得ToolStripMenuItem.Text = "ORCAデータ一括取得";
            this.ORCAデータ一括取得ToolStripMenuItem.Click += new System.EventHandler(this.ORCAデータ一括取得ToolStripMenuItem_Click);
            // 
            // ORCAデータ取込常駐OToolStripMenuItem
            // 
            this.ORCAデータ取込常駐OToolStripMenuItem.Name = "ORCAデータ取込常駐OToolStripMenuItem";
            this.ORCAデータ取込常駐OToolStripMenuItem.Text = "ORCAデータ取込常駐(&O)";
            this.ORCAデータ取込常駐OToolStripMenuItem.Click += new System.EventHandler(this.ORCAデータ取込常駐OToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // 日レセマスタからの取り込みToolStripMenuItem
            // 
            this.日レセマスタからの取り込みToolStripMenuItem.Name = "日レセマスタからの取り込みToolStripMenuItem";
            this.日レセマスタからの取り込みToolStripMenuItem.Text = "日レセマスタからの取り込み";
            this.日レセマスタからの取り込みToolStripMenuItem.Click += new System.EventHandler(this.日レセマスタからの取り込みToolStripMenuItem_Click);
            // 
            // マスタCSVからの取り込みToolStripMenuItem
            // 
            this.マスタCSVからの取り込みToolStripMenuItem.Name = "マスタCSVからの取り込みToolStripMenuItem";
            this.マスタCSVからの取り込みToolStripMenuItem.Text = "マスタCSVからの取り込み";
            this.マスタCSVからの取り込みToolStripMenuItem.Click += new System.EventHandler(this.マスタCSVからの取り込みToolStripMenuItem_Click);
            // 
            // 検査マスタ取り込みToolStripMenuItem
            // 
            this.検査マスタ取り込みToolStripMenuItem.Name = "検査マスタ取り込みToolStripMenuItem";
            this.検査マスタ取り込みToolStripMenuItem.Text = "検査マスタ取り込み";
            this.検査マスタ取り込みToolStripMenuItem.Click += new System.EventHandler(this.検査マスタ取り込みToolStripMenuItem_Click);
            // 
            // 取込IToolStripMenuItem
            // 
            this.取込IToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.検査取込ToolStripMenuItem1,
            this.検査取込フォーマット編集EToolStripMenuItem,
            this.頭書き取込HToolStripMenuItem,
            this.頭書き取込フォーマット編集CToolStripMenuItem,
            this.レセプトデータ取込RToolStripMenuItem,
            this.紹介先取込ToolStripMenuItem});
            this.取込IToolStripMenuItem.Name = "取込IToolStripMenuItem";
            this.取込IToolStripMenuItem.Text = "取込(&I)";
            // 
            // 検査取込ToolStripMenuItem1
            // 
            this.検査取込ToolStripMenuItem1.Name = "検査取込ToolStripMenuItem1";
            this.検査取込ToolStripMenuItem1.Text = "検査取込";
            this.検査取込ToolStripMenuItem1.Click += new System.EventHandler(this.検査取込ToolStripMenuItem1_Click);
            // 
            // 検査取込フォーマット編集EToolStripMenuItem
            // 
            this.検査取込フォーマット編集EToolStripMenuItem.Name = "検査取込フォーマット編集EToolStripMenuItem";
            this.検査取込フォーマット編集EToolStripMenuItem.Text = "検査取込フォーマット編集(&E)";
            this.検査取込フォーマット編集EToolStripMenuItem.Click += new System.EventHandler(this.検査取込フォーマット編集EToolStripMenuItem_Click);
            // 
            // 頭書き取込HToolStripMenuItem
            // 
            this.頭書き取込HToolStripMenuItem.Name = "頭書き取込HToolStripMenuItem";
            this.頭書き取込HToolStripMenuItem.Text = "頭書き取込(&H)";
            this.頭書き取込HToolStripMenuItem.Click += new System.EventHandler(this.頭書き取込HToolStripMenuItem_Click);
            // 
            // 頭書き取込フォーマット編集CToolStripMenuItem
            // 
            this.頭書き取込フォーマット編集CToolStripMenuItem.Name = "頭書き取込フォーマット編集CToolStripMenuItem";
            this.頭書き取込フォーマット編集CToolStripMenuItem.Text = "頭書き取込フォーマット編集(&C)";
            this.頭書き取込フォーマット編集CToolStripMenuItem.Click += new System.EventHandler(this.頭書き取込フォーマット編集CToolStripMenuItem_Click);
            // 
            // レセプトデータ取込RToolStripMenuItem
            // 
            this.レセプトデータ取込RToolStripMenuItem.Name = "レセプトデータ取込RToolStripMenuItem";
            this.レセプトデータ取込RToolStripMenuItem.Text = "レセプトデータ取込(&R)";
            this.レセプトデータ取込RToolStripMenuItem.Click += new System.EventHandler(this.レセプトデータ取込RToolStripMenuItem_Click);
            // 
            // 紹介先取込ToolStripMenuItem
            // 
            this.紹介先取込ToolStripMenuItem.Name = "紹介先取込ToolStripMenuItem";
            this.紹介先取込ToolStripMenuItem.Text = "紹介先取込";
            this.紹介先取込ToolStripMenuItem.Click += new System.EventHandler(this.紹介先取込ToolStripMenuItem_Click);
            // 
            // データDToolStripMenuItem
            // 
            this.データDToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.患者情報の修正ToolStripMenuItem,
            this.データ編集EToolStripMenuItem,
            this.紹介先情報DToolStripMenuItem,
            this.定型文FToolStripMenuItem,
            this.cSV出力テンプレートTToolStripMenuItem});
            this.データDToolStripMenuItem.Name = "データDToolStripMenuItem";
            this.データDToolStripMenuItem.Text = "データ(&D)";
            // 
            // 患者情報の修正ToolStripMenuItem
            // 
            this.患者情報の修正ToolStripMenuItem.Name = "患者情報の修正ToolStripMenuItem";
            this.患者情報の修正ToolStripMenuItem.Text = "患者情報の修正";
            this.患者情報の修正ToolStripMenuItem.Click += new System.EventHandler(this.患者情報の修正ToolStripMenuItem_Click);
            // 
            // データ編集EToolStripMenuItem
            // 
            this.データ編集EToolStripMenuItem.Name = "データ編集EToolStripMenuItem";
            this.データ編集EToolStripMenuItem.Text = "データ編集(&E)";
            this.データ編集EToolStripMenuItem.Click += new System.EventHandler(this.データ編集EToolStripMenuItem_Click);
            // 
            // 紹介先情報DToolStripMenuItem
            // 
            this.紹介先情報DToolStripMenuItem.Name = "紹介先情報DToolStripMenuItem";
            this.紹介先情報DToolStripMenuItem.Text = "紹介先情報(&D)";
            this.紹介先情報DToolStripMenuItem.Click += new System.EventHandler(this.紹介先情報DToolStripMenuItem_Click);
            // 
            // 定型文FToolStripMenuItem
            // 
            this.定型文FToolStripMenuItem.Name = "定型文FToolStripMenuItem";
            this.定型文FToolStripMenuItem.Text = "定型文(&F)";
            this.定型文FToolStripMenuItem.Click += new System.EventHandler(this.定型文FToolStripMenuItem_Click);
            // 
            // cSV出力テンプレートTToolStripMenuItem
            // 
            this.cSV出力テンプレートTToolStripMenuItem.Name = "cSV出力テンプレートTToolStripMenuItem";
            this.cSV出力テンプレートTToolStripMenuItem.Text = "CSV出力テンプレート(&T)";
            this.cSV出力テンプレートTToolStripMenuItem.Click += new System.EventHandler(this.cSV出力テンプレートTToolStripMenuItem_Click);
            // 
            // 設定SToolStripMenuItem
            // 
            this.設定SToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.アプリケーション設定ToolStripMenuItem,
            this.自院情報設定ToolStripMenuItem,
            this.出力方式ToolStripMenuItem,
            this.データ出力設定ToolStripMenuItem,
            this.pDF設定ToolStripMenuItem,
            this.アーカイブ設定ZToolStripMenuItem,
            this.ランチャー設定LToolStripMenuItem,
            this.ネットワーク設定NToolStripMenuItem,
            this.バックアップ設定BToolStripMenuItem,
            this.ラベル印刷設定RToolStripMenuItem,
            this.転記設定CToolStripMenuItem,
            this.帳票作成後処理設定ToolStripMenuItem,
            this.患者一覧編集KToolStripMenuItem,
            this.toolStripSeparator3,
            this.hL7準拠出力ToolStripMenuItem});
            this.設定SToolStripMenuItem.Name = "設定SToolStripMenuItem";
            this.設定SToolStripMenuItem.Text = "設定(&S)";
            // 
            // アプリケーション設定ToolStripMenuItem
            // 
            this.アプリケーション設定ToolStripMenuItem.Name = "アプリケーション設定ToolStripMenuItem";
            this.アプリケーション設定ToolStripMenuItem.Text = "アプリケーション設定";
            this.アプリケーション設定ToolStripMenuItem.Click += new System.EventHandler(this.アプリケーション設定ToolStripMenuItem_Click);
            // 
            // 自院情報設定ToolStripMenuItem
            // 
            this.自院情報設定ToolStripMenuItem.Name = "自院情報設定ToolStripMenuItem";
            this.自院情報設定ToolStripMenuItem.Text = "自院情報設定";
            this.自院情報設定ToolStripMenuItem.Click += new System.EventHandler(this.自院情報設定ToolStripMenuItem_Click);
            // 
            // 出力方式ToolStripMenuItem
            // 
            this.出力方式ToolStripMenuItem.Name = "出力方式ToolStripMenuItem";
            this.出力方式ToolStripMenuItem.Text = "出力方式";
            this.出力方式ToolStripMenuItem.Click += new System.EventHandler(this.出力方式ToolStripMenuItem_Click);
            // 
            // データ出力設定ToolStripMenuItem
            // 
            this.データ出力設定ToolStripMenuItem.Name = "データ出力設定ToolStripMenuItem";
            this.データ出力設定ToolStripMenuItem.Text = "データ出力設定";
            this.データ出力設定ToolStripMenuItem.Click += new System.EventHandler(this.データ出力設定ToolStripMenuItem_Click);
            // 
            // pDF設定ToolStripMenuItem
            // 
            this.pDF設定ToolStripMenuItem.Name = "pDF設定ToolStripMenuItem";
            this.pDF設定ToolStripMenuItem.Text = "PDF設定";
            this.pDF設定ToolStripMenuItem.Click += new System.EventHandler(this.pDF設定ToolStripMenuItem_Click);
            // 
            // アーカイブ設定ZToolStripMenuItem
            // 
            this.アーカイブ設定ZToolStripMenuItem.Name = "アーカイブ設定ZToolStripMenuItem";
            this.アーカイブ設定ZToolStripMenuItem.Text = "アーカイブ設定(&Z)";
            this.アーカイブ設定ZToolStripMenuItem.Click += new System.EventHandler(this.アーカイブ設定ZToolStripMenuItem_Click);
            // 
            // ランチャー設定LToolStripMenuItem
            // 
            this.ランチャー設定LToolStripMenuItem.Name = "ランチャー設定LToolStripMenuItem";
            this.ランチャー設定LToolStripMenuItem.Text = "ランチャー設定(&L)";
            this.ランチャー設定LToolStripMenuItem.Click += new System.EventHandler(this.ランチャー設定LToolStripMenuItem_Click);
            // 
            // ネットワーク設定NToolStripMenuItem
            // 
            this.ネットワーク設定NToolStripMenuItem.Name = "ネットワーク設定NToolStripMenuItem";
            this.ネットワーク設定NToolStripMenuItem.Text = "ネットワーク設定(&N)";
            this.ネットワーク設定NToolStripMenuItem.Click += new System.EventHandler(this.ネットワーク設定NToolStripMenuItem_Click);
            // 
            // バックアップ設定BToolStripMenuItem
            // 
            this.バックアップ設定BToolStripMenuItem.Name = "バックアップ設定BToolStripMenuItem";
            this.バックアップ設定BToolStripMenuItem.Text = "バックアップ設定(&B)";
            this.バックアップ設定BToolStripMenuItem.Click += new System.EventHandler(this.バックアップ設定BToolStripMenuItem_Click);
            // 
            // ラベル印刷設定RToolStripMenuItem
            // 
            this.ラベル印刷設定RToolStripMenuItem.Name = "ラベル印刷設定RToolStripMenuItem";
            this.ラベル印刷設定RToolStripMenuItem.Text = "ラベル印刷設定(&R)";
            this.ラベル印刷設定RToolStripMenuItem.Click += new System.EventHandler(this.ラベル印刷設定RToolStripMenuItem_Click);
            // 
            // 転記設定CToolStripMenuItem
            // 
            this.転記設定CToolStripMenuItem.Name = "転記設定CToolStripMenuItem";
            this.転記設定CToolStripMenuItem.Text = "転記設定(&C)";
            this.転記設定CToolStripMenuItem.Click += new System.EventHandler(this.転記設定CToolStripMenuItem_Click);
            // 
            // 帳票作成後処理設定ToolStripMenuItem
            // 
            this.帳票作成後処理設定ToolStripMenuItem.Name = "帳票作成後処理設定ToolStripMenuItem";
            this.帳票作成後処理設定ToolStripMenuItem.Text = "帳票作成後処理設定";
            this.帳票作成後処理設定ToolStripMenuItem.Click += new System.EventHandler(this.帳票作成後処理設定ToolStripMenuItem_Click);
            // 
            // 患者一覧編集KToolStripMenuItem
            // 
            this.患者一覧編集KToolStripMenuItem.Name = "患者一覧編集KToolStripMenuItem";
            this.患者一覧編集KToolStripMenuItem.Text = "患者一覧編集(&K)";
            this.患者一覧編集KToolStripMenuItem.Click += new System.EventHandler(this.患者一覧編集KToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // hL7準拠出力ToolStripMenuItem
            // 
            this.hL7準拠出力ToolStripMenuItem.Name = "hL7準拠出力ToolStripMenuItem";
            this.hL7準拠出力ToolStripMenuItem.Text = "HL7準拠出力";
            this.hL7準拠出力ToolStripMenuItem.Click += new System.EventHandler(this.hL7準拠出力ToolStripMenuItem_Click);
            // 
            // ユーザーUToolStripMenuItem
            // 
            this.ユーザーUToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.パスワード変更ToolStripMenuItem,
            this.ユーザー管理ToolStripMenuItem,
            this.toolStripMenuItem3,
            this.dB初期化IToolStripMenuItem});
            this.ユーザーUToolStripMenuItem.Name = "ユーザーUToolStripMenuItem";
            this.ユーザーUToolStripMenuItem.Text = "ユーザー(&U)";
            // 
            // パスワード変更ToolStripMenuItem
            // 
            this.パスワード変更ToolStripMenuItem.Name = "パスワード変更ToolStripMenuItem";
            this.パスワード変更ToolStripMenuItem.Text = "パスワード変更";
            this.パスワード変更ToolStripMenuItem.Click += new System.EventHandler(this.パスワード変更ToolStripMenuItem_Click);
            // 
            // ユーザー管理ToolStripMenuItem
            // 
            this.ユーザー管理ToolStripMenuItem.Name = "ユーザー管理ToolStripMenuItem";
            this.ユーザー管理ToolStripMenuItem.Text = "ユーザー管理";
            this.ユーザー管理ToolStripMenuItem.Click += new System.EventHandler(this.ユーザー管理ToolStripMenuItem_Click_1);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            // 
            // dB初期化IToolStripMenuItem
            // 
            this.dB初期化IToolStripMenuItem.Name = "dB初期化IToolStripMenuItem";
            this.dB初期化IToolStripMenuItem.Text = "DB初期化(&I)";
            this.dB初期化IToolStripMenuItem.Click += new System.EventHandler(this.dB初期化IToolStripMenuItem_Click);
            // 
            // ヘルプHToolStripMenuItem
            // 
            this.ヘルプHToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.バージョン情報AToolStripMenuItem,
            this.更新をチェックUToolStripMenuItem,
            this.起動時に更新チェックをおこなうToolStripMenuItem});
            this.ヘルプHToolStripMenuItem.Name = "ヘルプHToolStripMenuItem";
            this.ヘルプHToolStripMenuItem.Text = "ヘルプ(&H)";
            // 
            // バージョン情報AToolStripMenuItem
            // 
            this.バージョン情報AToolStripMenuItem.Name = "バージョン情報AToolStripMenuItem";
            this.バージョン情報AToolStripMenuItem.Text = "バージョン情報(&A)";
            this.バージョン情報AToolStripMenuItem.Click += new System.EventHandler(this.バージョン情報AToolStripMenuItem_Click);
            // 
            // 更新をチェックUToolStripMenuItem
            // 
            this.更新をチェックUToolStripMenuItem.Name = "更新をチェックUToolStripMenuItem";
            this.更新をチェックUToolStripMenuItem.Text = "更新をチェック(&U)";
            this.更新をチェックUToolStripMenuItem.Click += new System.EventHandler(this.更新をチェックUToolStripMenuItem_Click);
            // 
            // 起動時に更新チェックをおこなうToolStripMenuItem
            // 
            this.起動時に更新チェックをおこなうToolStripMenuItem.Name = "起動時に更新チェックをおこなうToolStripMenuItem";
            this.起動時に更新チェックをおこなうToolStripMenuItem.Text = "起動時に更新チェックをおこなう";
            this.起動時に更新チェックをおこなうToolStripMenuItem.Click += new System.EventHandler(this.起動時に更新チェックをおこなうToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.textBox2);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.textBox3);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.button12);
            this.panel1.Controls.Add(this.button9);
            this.panel1.Controls.Add(this.button5);
            this.panel1.Controls.Add(this.button6);
            this.panel1.Controls.Add(this.button7);
            this.panel1.Controls.Add(this.button8);
            this.panel1.Controls.Add(this.button15);
            this.panel1.Controls.Add(this.button16);
            this.panel1.Controls.Add(this.button17);
            this.panel1.Controls.Add(this.button18);
            this.panel1.Controls.Add(this.button19);
            this.panel1.Controls.Add(this.button20);
            this.panel1.Controls.Add(this.button14);
            this.panel1.Controls.Add(this.kobutton1);
            this.panel1.Controls.Add(this.kobutton2);
            this.panel1.Controls.Add(this.kobutton3);
            this.panel1.Controls.Add(this.kobutton4);
            this.panel1.Controls.Add(this.kobutton5);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1000, 104);
            this.panel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 12);
            this.label1.Name = "label1";
            this.label1.Text = "患者番号";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(205, 12);
            this.label2.Name = "label2";
            this.label2.Text = "カナ氏名";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(430, 12);
            this.label3.Name = "label3";
            this.label3.Text = "性別";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(540, 12);
            this.label4.Name = "label4";
            this.label4.Text = "生年月日";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(75, 8);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(120, 19);
            this.textBox1.TabIndex = 0;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(270, 8);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(150, 19);
            this.textBox2.TabIndex = 1;
            // 
            // comboBox1
            // 
            this.comboBox1.Location = new System.Drawing.Point(470, 8);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(60, 20);
            this.comboBox1.TabIndex = 2;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Items.AddRange(new object[] {
            "",
            "男",
            "女"});
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(605, 8);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(110, 19);
            this.textBox3.TabIndex = 3;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(725, 6);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 24);
            this.button4.TabIndex = 4;
            this.button4.Text = "検索";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button12
            // 
            this.button12.Location = new System.Drawing.Point(805, 6);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(75, 24);
            this.button12.TabIndex = 5;
            this.button12.Text = "クリア";
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(885, 6);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(75, 24);
            this.button9.TabIndex = 6;
            this.button9.Text = "全患者";
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(10, 40);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(44, 28);
            this.button5.TabIndex = 7;
            this.button5.Text = "あ";
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(58, 40);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(44, 28);
            this.button6.TabIndex = 8;
            this.button6.Text = "か";
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(106, 40);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(44, 28);
            this.button7.TabIndex = 9;
            this.button7.Text = "さ";
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(154, 40);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(44, 28);
            this.button8.TabIndex = 10;
            this.button8.Text = "た";
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // button15
            // 
            this.button15.Location = new System.Drawing.Point(202, 40);
            this.button15.Name = "button15";
            this.button15.Size = new System.Drawing.Size(44, 28);
            this.button15.TabIndex = 11;
            this.button15.Text = "な";
            this.button15.Click += new System.EventHandler(this.button15_Click);
            // 
            // button16
            // 
            this.button16.Location = new System.Drawing.Point(250, 40);
            this.button16.Name = "button16";
            this.button16.Size = new System.Drawing.Size(44, 28);
            this.button16.TabIndex = 12;
            this.button16.Text = "は";
            this.button16.Click += new System.EventHandler(this.button16_Click);
            // 
            // button17
            // 
            this.button17.Location = new System.Drawing.Point(298, 40);
            this.button17.Name = "button17";
            this.button17.Size = new System.Drawing.Size(44, 28);
            this.button17.TabIndex = 13;
            this.button17.Text = "ま";
            this.button17.Click += new System.EventHandler(this.button17_Click);
            // 
            // button18
            // 
            this.button18.Location = new System.Drawing.Point(346, 40);
            this.button18.Name = "button18";
            this.button18.Size = new System.Drawing.Size(44, 28);
            this.button18.TabIndex = 14;
            this.button18.Text = "や";
            this.button18.Click += new System.EventHandler(this.button18_Click);
            // 
            // button19
            // 
            this.button19.Location = new System.Drawing.Point(394, 40);
            this.button19.Name = "button19";
            this.button19.Size = new System.Drawing.Size(44, 28);
            this.button19.TabIndex = 15;
            this.button19.Text = "ら";
            this.button19.Click += new System.EventHandler(this.button19_Click);
            // 
            // button20
            // 
            this.button20.Location = new System.Drawing.Point(442, 40);
            this.button20.Name = "button20";
            this.button20.Size = new System.Drawing.Size(44, 28);
            this.button20.TabIndex = 16;
            this.button20.Text = "わ";
            this.button20.Click += new System.EventHandler(this.button20_Click);
            // 
            // button14
            // 
            this.button14.Location = new System.Drawing.Point(490, 40);
            this.button14.Name = "button14";
            this.button14.Size = new System.Drawing.Size(44, 28);
            this.button14.TabIndex = 17;
            this.button14.Text = "ABC";
            this.button14.Click += new System.EventHandler(this.button14_Click);
            // 
            // kobutton1
            // 
            this.kobutton1.Location = new System.Drawing.Point(10, 72);
            this.kobutton1.Name = "kobutton1";
            this.kobutton1.Size = new System.Drawing.Size(44, 28);
            this.kobutton1.TabIndex = 18;
            this.kobutton1.Text = "";
            this.kobutton1.Click += new System.EventHandler(this.kobutton1_Click);
            // 
            // kobutton2
            // 
            this.kobutton2.Location = new System.Drawing.Point(58, 72);
            this.kobutton2.Name = "kobutton2";
            this.kobutton2.Size = new System.Drawing.Size(44, 28);
            this.kobutton2.TabIndex = 19;
            this.kobutton2.Text = "";
            this.kobutton2.Click += new System.EventHandler(this.kobutton2_Click);
            // 
            // kobutton3
            // 
            this.kobutton3.Location = new System.Drawing.Point(106, 72);
            this.kobutton3.Name = "kobutton3";
            this.kobutton3.Size = new System.Drawing.Size(44, 28);
            this.kobutton3.TabIndex = 20;
            this.kobutton3.Text = "";
            this.kobutton3.Click += new System.EventHandler(this.kobutton3_Click);
            // 
            // kobutton4
            // 
            this.kobutton4.Location = new System.Drawing.Point(154, 72);
            this.kobutton4.Name = "kobutton4";
            this.kobutton4.Size = new System.Drawing.Size(44, 28);
            this.kobutton4.TabIndex = 21;
            this.kobutton4.Text = "";
            this.kobutton4.Click += new System.EventHandler(this.kobutton4_Click);
            // 
            // kobutton5
            // 
            this.kobutton5.Location = new System.Drawing.Point(202, 72);
            this.kobutton5.Name = "kobutton5";
            this.kobutton5.Size = new System.Drawing.Size(44, 28);
            this.kobutton5.TabIndex = 22;
            this.kobutton5.Text = "";
            this.kobutton5.Click += new System.EventHandler(this.kobutton5_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.button2);
            this.panel2.Controls.Add(this.button21);
            this.panel2.Controls.Add(this.button11);
            this.panel2.Controls.Add(this.button10);
            this.panel2.Controls.Add(this.button13);
            this.panel2.Controls.Add(this.button23);
            this.panel2.Controls.Add(this.button22);
            this.panel2.Controls.Add(this.button3);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel2.Padding = new System.Windows.Forms.Padding(7, 5, 0, 0);
            this.panel2.WrapContents = false;
            this.panel2.Location = new System.Drawing.Point(850, 128);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(150, 550);
            this.panel2.TabIndex = 3;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(10, 8);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(130, 36);
            this.button2.TabIndex = 0;
            this.button2.Text = "文書作成";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button21
            // 
            this.button21.Location = new System.Drawing.Point(10, 52);
            this.button21.Name = "button21";
            this.button21.Size = new System.Drawing.Size(130, 36);
            this.button21.TabIndex = 1;
            this.button21.Text = "ラベル発行";
            this.button21.Click += new System.EventHandler(this.button21_Click);
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(10, 96);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(130, 36);
            this.button11.TabIndex = 2;
            this.button11.Text = "ORCA一括取得";
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(10, 140);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(130, 36);
            this.button10.TabIndex = 3;
            this.button10.Text = "HL7出力";
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // button13
            // 
            this.button13.Location = new System.Drawing.Point(10, 184);
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size(130, 36);
            this.button13.TabIndex = 4;
            this.button13.Text = "死相くん";
            this.button13.Click += new System.EventHandler(this.button13_Click);
            // 
            // button23
            // 
            this.button23.Location = new System.Drawing.Point(10, 228);
            this.button23.Name = "button23";
            this.button23.Size = new System.Drawing.Size(130, 36);
            this.button23.TabIndex = 5;
            this.button23.Text = "一括印刷";
            this.button23.Click += new System.EventHandler(this.button23_Click);
            // 
            // button22
            // 
            this.button22.Location = new System.Drawing.Point(10, 272);
            this.button22.Name = "button22";
            this.button22.Size = new System.Drawing.Size(130, 36);
            this.button22.TabIndex = 6;
            this.button22.Text = "テストSQL";
            this.button22.Click += new System.EventHandler(this.button22_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(10, 316);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(130, 36);
            this.button3.TabIndex = 10;
            this.button3.Text = "終了";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(10, 460);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(130, 30);
            this.button1.TabIndex = 11;
            this.button1.Text = "button1";
            this.button1.Visible = false;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn6,
            this.dataGridViewTextBoxColumn7,
            this.dataGridViewTextBoxColumn8,
            this.dataGridViewTextBoxColumn9});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.dataGridView1.Location = new System.Drawing.Point(0, 128);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(850, 550);
            this.dataGridView1.TabIndex = 2;
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.dataGridView1.Paint += new System.Windows.Forms.PaintEventHandler(this.dataGridView1_Paint);
            this.dataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);
            this.dataGridView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseUp);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "NO";
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewTextBoxColumn1.HeaderText = "No";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 40;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "MARK";
            this.dataGridViewTextBoxColumn2.HeaderText = "";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 30;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "PTID";
            this.dataGridViewTextBoxColumn3.HeaderText = "患者番号";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 100;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "NAME";
            this.dataGridViewTextBoxColumn4.HeaderText = "氏名";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 160;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DataPropertyName = "NAME_KANA";
            this.dataGridViewTextBoxColumn5.HeaderText = "カナ氏名";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Width = 160;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.DataPropertyName = "BIRTH";
            this.dataGridViewTextBoxColumn6.HeaderText = "生年月日";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.Width = 150;
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.DataPropertyName = "AGE";
            this.dataGridViewTextBoxColumn7.HeaderText = "年齢";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.Width = 50;
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.DataPropertyName = "SEX";
            this.dataGridViewTextBoxColumn8.HeaderText = "性別";
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.ReadOnly = true;
            this.dataGridViewTextBoxColumn8.Width = 50;
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.DataPropertyName = "LAST_SRYYMD";
            this.dataGridViewTextBoxColumn9.HeaderText = "最終来院日";
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.ReadOnly = true;
            this.dataGridViewTextBoxColumn9.Width = 100;
            // 
            // dataGridView2
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dataGridView2.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView2.Location = new System.Drawing.Point(20, 200);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.Size = new System.Drawing.Size(100, 50);
            this.dataGridView2.TabIndex = 5;
            this.dataGridView2.Visible = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 678);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1000, 22);
            this.statusStrip1.TabIndex = 4;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dataGridView2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QUARIVO(メインメニュー)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ファイルFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ログアウトLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem リストアRToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 終了XToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ORCAOToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem oRCA接続設定ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ORCAデータ一括取得ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ORCAデータ取込常駐OToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem 日レセマスタからの取り込みToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem マスタCSVからの取り込みToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 検査マスタ取り込みToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 取込IToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 検査取込ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 検査取込フォーマット編集EToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 頭書き取込HToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 頭書き取込フォーマット編集CToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem レセプトデータ取込RToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 紹介先取込ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem データDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 患者情報の修正ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem データ編集EToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 紹介先情報DToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 定型文FToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSV出力テンプレートTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 設定SToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem アプリケーション設定ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 自院情報設定ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 出力方式ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem データ出力設定ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pDF設定ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem アーカイブ設定ZToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ランチャー設定LToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ネットワーク設定NToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem バックアップ設定BToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ラベル印刷設定RToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 転記設定CToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 帳票作成後処理設定ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 患者一覧編集KToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem hL7準拠出力ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ユーザーUToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem パスワード変更ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ユーザー管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem dB初期化IToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ヘルプHToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem バージョン情報AToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 更新をチェックUToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 起動時に更新チェックをおこなうToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.Button button16;
        private System.Windows.Forms.Button button17;
        private System.Windows.Forms.Button button18;
        private System.Windows.Forms.Button button19;
        private System.Windows.Forms.Button button20;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.Button kobutton1;
        private System.Windows.Forms.Button kobutton2;
        private System.Windows.Forms.Button kobutton3;
        private System.Windows.Forms.Button kobutton4;
        private System.Windows.Forms.Button kobutton5;
        private System.Windows.Forms.FlowLayoutPanel panel2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button21;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.Button button23;
        private System.Windows.Forms.Button button22;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
    }
}
