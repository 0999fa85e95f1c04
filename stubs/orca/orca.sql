-- ORCA（日医標準レセプトソフト）のレセプトコンピュータが持つ PostgreSQL データベースの代わり。
-- DocCreate は ORCAConnect.OrcaCon（004_ORCAConnect/src/OrcaCon.cs）を通して ORCA の DB を読むだけで、
-- 書き込みはしない。ここには OrcaCon が読む表と列だけを作る（表名は ORCA のもの。列は OrcaCon が
-- 使うものだけなので、本物の表より列がずっと少ない）。行は入れない: データはテストか利用者が入れる。
-- 読み込み: scripts/services.sh が DB orca（ロール orca/orca、ポート 5432）を作るときに流す。
--
-- 値の形（本物の ORCA と同じく文字で持つ）:
--   日付はすべて char(8) の yyyyMMdd。適用終了日の「終了なし」は 99999999。
--   患者番号 ptnum は利用者が見る番号、ptid は内部の番号（各表はこれで患者をつなぐ）。
--   性別 sex: 1 = 男, 2 = 女。入外区分 nyugaikbn: 1 = 入院, 2 = 外来。
--   転帰区分 tenkikbn: 空 = 継続, 1 = 治癒, 2 = 死亡, 3 = 中止, 4 = 移行。
--   名称（保険・公費・診療行為の名称、単位）は、本物の ORCA ではマスタから引くが、ここでは行に持つ。

-- 患者番号（患者番号 ⇔ 内部の患者ID）
CREATE TABLE tbl_ptnum (
    ptid        bigint PRIMARY KEY,
    ptnum       varchar(20) NOT NULL UNIQUE
);

-- 患者基本情報
CREATE TABLE tbl_ptinf (
    ptid        bigint PRIMARY KEY,
    name        varchar(100),
    kananame    varchar(100),
    sex         char(1),
    birthday    char(8),
    abo         varchar(10),
    rh          varchar(10),
    job         varchar(100),
    keitai_tel  varchar(15),
    email       varchar(100),
    fax         varchar(15),
    home_post   varchar(7),
    home_adrs   varchar(200),
    home_banti  varchar(200),
    home_tel1   varchar(15),
    home_tel2   varchar(15),
    renraku_name  varchar(100),
    renraku_post  varchar(7),
    renraku_adrs  varchar(200),
    renraku_banti varchar(200),
    renraku_tel1  varchar(15),
    renraku_tel2  varchar(15),
    taboo_1     varchar(200),
    taboo_2     varchar(200),
    allergy_1   varchar(200),
    allergy_2   varchar(200),
    kansensyo_1 varchar(200),
    kansensyo_2 varchar(200),
    comment_1   varchar(200),
    comment_2   varchar(200)
);

-- 患者保険情報
CREATE TABLE tbl_pthkninf (
    ptid        bigint NOT NULL,
    hknid       integer NOT NULL,       -- 連番
    hknnum      varchar(3),             -- 保険の種類
    hknname     varchar(100),           -- 保険の名称
    hknjanum    varchar(8),             -- 保険者番号
    kigo        varchar(80),            -- 記号
    num         varchar(80),            -- 番号
    honkzkkbn   varchar(2),             -- 本人家族区分
    tekstymd    char(8),                -- 適用開始日
    tekedymd    char(8),                -- 適用終了日
    sakjokbn    char(1)                 -- 削除区分
);

-- 患者公費情報
CREATE TABLE tbl_ptkohinf (
    ptid        bigint NOT NULL,
    kohid       integer NOT NULL,       -- 連番
    kohname     varchar(100),           -- 公費の名称
    ftnjanum    varchar(8),             -- 負担者番号
    jkysnum     varchar(20),            -- 受給者番号
    tekstymd    char(8),                -- 適用開始日
    tekedymd    char(8),                -- 適用終了日
    sakjokbn    char(1)                 -- 削除区分
);

-- 患者病名
CREATE TABLE tbl_ptbyomei (
    ptid        bigint NOT NULL,
    sryka       varchar(2),             -- 診療科
    sryymd      char(8) NOT NULL,       -- 開始日
    byomei      varchar(200),           -- 病名
    hknbyomeicd varchar(20),
    byomeicd_1  varchar(7),
    byomeicd_2  varchar(7),
    byomeicd_3  varchar(7),
    byomeicd_4  varchar(7),
    byomeicd_5  varchar(7),
    manseikbn   char(1),                -- 慢性疾患区分
    nyugaikbn   char(1),                -- 入外区分
    tenkikbn    char(1),                -- 転帰区分
    tenkiymd    char(8),                -- 転帰日
    utagaiflg   char(1),                -- 疑いフラグ
    syubyoflg   char(1),                -- 主病フラグ
    byomeihenflg char(1),
    hknbyomeiflg char(1)
);

-- 診療行為（外来と入院。入外区分で分ける）
CREATE TABLE tbl_sryact (
    ptid        bigint NOT NULL,
    sryymd      char(8) NOT NULL,       -- 診療日
    denpnum     integer NOT NULL,       -- 伝票番号
    rennum      integer NOT NULL,       -- 連番
    nyugaikbn   char(1),                -- 入外区分
    sryka       varchar(2),             -- 診療科
    drcd        varchar(5),             -- ドクターコード
    zainum      integer NOT NULL,       -- 剤番号
    srysyukbn   varchar(3),             -- 診療種別区分
    srykbn      varchar(2),             -- 診療区分
    srycd       varchar(9),             -- 診療行為コード
    jlac10      varchar(17),            -- JLAC10
    name        varchar(200),           -- 名称
    srysuryo    varchar(20),            -- 数量
    srykaisu    varchar(10),            -- 回数
    taniname    varchar(20),            -- 単位
    zaiten      varchar(10)             -- 剤点数
);

-- 患者メモ
CREATE TABLE tbl_ptmemoinf (
    ptid        bigint NOT NULL,
    sryymd      char(8) NOT NULL,       -- 診療日
    memokbn     integer NOT NULL,       -- メモ区分
    rennum      integer NOT NULL,       -- 連番
    sryka       varchar(2),             -- 診療科
    memo        text
);

-- 患者禁忌薬剤
CREATE TABLE tbl_ptkinki (
    ptid        bigint NOT NULL,
    srycd       varchar(9) NOT NULL,    -- 薬剤コード
    name        varchar(200),           -- 薬剤名称
    yukoedymd   char(8),                -- 有効終了日
    kinkistymd  char(8),                -- 禁忌開始日
    touyoymd    char(8),                -- 投与日
    creymd      char(8),                -- 作成日
    upymd       char(8)                 -- 更新日
);

-- 患者その他情報（地域番号・同意・介護・入院）。1 患者 1 行、行のない患者もいる。
-- concent は「同意する」のように、nyugai_kbn は「入院」「外来」のように文字で持つ。
CREATE TABLE tbl_ptsonota (
    ptid        bigint PRIMARY KEY,
    area_id     varchar(20),            -- 地域番号
    concent     varchar(20),            -- 同意
    care_num    varchar(20),            -- 介護保険者番号
    kaigo       varchar(10),            -- 要介護状態区分コード
    kaigo_level char(8),                -- 認定年月日
    nyugai_kbn  varchar(10),            -- 入外区分
    nyuin_date  char(8),                -- 入院日
    taiin_date  char(8),                -- 退院日
    byoto       varchar(20),            -- 病棟
    nyuin_money varchar(20)             -- 入院時支払い金額
);

-- 患者マイポータル地域番号
CREATE TABLE tbl_ptmynumber (
    ptid        bigint NOT NULL,
    id_num      integer NOT NULL,
    id_key      varchar(50),
    id_value    varchar(100),
    biko        varchar(200)
);

-- 病名マスタ（DocCreate の日レセマスタ取り込み: M_BYOMEI, M_SYUSYOKU）
-- 修飾語も同じ表に byomeicd = 'ZZZ' + 修飾語コード4桁 で入っている。
CREATE TABLE tbl_byomei (
    byomeicd    varchar(20) PRIMARY KEY, -- 病名コード（修飾語は ZZZ9999）
    byomei      varchar(200),           -- 病名
    icd10_1     varchar(10),            -- ICD10
    icd10_2     varchar(10)             -- ICD10（複数分類）
);

-- 点数マスタ（DocCreate の日レセマスタ取り込み: M_SINRYO, M_IYAKUHIN, M_KIZAI）
-- 診療行為コードの先頭 1 桁で分かれる: 1 = 診療行為, 6 = 医薬品, 7 = 特定器材。
-- 同じコードが有効期間ごとに複数行ある（有効終了日の最も新しい行が現在のもの）。
CREATE TABLE tbl_tensu (
    srycd       char(9) NOT NULL,       -- 診療行為コード
    yukoedymd   char(8) NOT NULL,       -- 有効終了日
    name        varchar(200),           -- 名称
    taniname    varchar(24)             -- 単位
);
