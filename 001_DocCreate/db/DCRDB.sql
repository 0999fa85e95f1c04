/*
 * DCRDB.FDB 基本スキーマ（DocCreate 同梱）
 *
 * DocCreate / DORLENIA が読み書きするが、どこからも作成されない基本テーブルを作成する。
 * 新規の空データベースに一度だけ流し、その後 FBDBCreate.SetDBFormat() で最新形式に更新する。
 * 各テーブルは FBDBCreate が列を追加する前の形で定義してある（追加される列はここに書かない）。
 * 列の並びは列名なしの INSERT（Form1.cs / Form1.OrcaFetchAndKanaSearch.cs / DBRead.cs）の値の並びに合わせてある。
 * FBDBCreate が自分で作るテーブル（M_*, VER, KF_*, AF_*, DOCUMENT_TITLE, LABEL_*, KINKI_YAKUZAI,
 * VS_*, PATIENT_SUB3）とその生成器はここでは作らない。
 *
 * 文字列の長い項目で DORLENIA が byte[] として読む列は BLOB SUB_TYPE 0（UTF-8 のバイト列）。
 * 日付として比較・解析される列は DATE。
 * 「推測」とある列名はコードに名前が出てこない（位置だけで決まる）列。
 *
 * 初期ユーザー：ID 1 / ユーザー名 admin / パスワード admin（管理者、バックアップ可）
 *
 * 実行例：isql-fb -q -user SYSDBA -password masterkey -i DCRDB.sql localhost:/path/DCRDB.FDB
 */

ALTER DATABASE SET DEFAULT CHARACTER SET UTF8;

/* 患者基本情報（7列：Form1.cs GetPatientFromORCA の INSERT） */
CREATE TABLE PATIENT(
    PTID Varchar(50) NOT NULL,
    NAME Varchar(200),
    NAME_KANA Varchar(200),
    BIRTH Date,
    SEX Integer,                       -- 1:男 2:女
    CREATED TimeStamp,                 -- 推測（登録日時）
    UPDATED TimeStamp,
    PRIMARY KEY (PTID));

/* 患者追加情報（住所・連絡先）（32列） */
CREATE TABLE PATIENT_SUB(
    PTID Varchar(50) NOT NULL,
    ABO Varchar(20),
    RH Varchar(20),
    JOB Varchar(100),                  -- 推測
    MOBILE Varchar(50),                -- 推測
    EMAIL Varchar(200),                -- 推測
    FAX Varchar(50),                   -- 推測
    HOME_POST Varchar(20),
    HOME_ADRS1 Blob Sub_Type 0,
    HOME_ADRS2 Blob Sub_Type 0,
    HOME_TEL1 Varchar(50),
    HOME_TEL2 Varchar(50),             -- 推測
    RENRAKU_NAME Varchar(200),         -- 推測
    RENRAKU_POST Varchar(20),          -- 推測
    RENRAKU_ADRS1 Varchar(500),        -- 推測
    RENRAKU_ADRS2 Varchar(500),        -- 推測
    RENRAKU_TEL1 Varchar(50),          -- 推測
    RENRAKU_TEL2 Varchar(50),          -- 推測
    TABOO1 Varchar(500),
    TABOO2 Varchar(500),
    ALLERGY1 Varchar(500),
    ALLERGY2 Varchar(500),
    KANSENSYO1 Varchar(500),
    KANSENSYO2 Varchar(500),
    COMMENT1 Varchar(500),
    COMMENT2 Varchar(500),
    FREE1 Varchar(500),                -- フリー入力（位置は推測）
    FREE2 Varchar(500),
    FREE3 Varchar(500),
    FREE4 Varchar(500),
    FREE5 Varchar(500),
    BIKO Varchar(500),                 -- 推測（備考）
    PRIMARY KEY (PTID));

/* 患者追加情報（その他）（11列、FBDBCreate が DEATH_KBN を追加して12列） */
CREATE TABLE PATIENT_SUB2(
    PTID Varchar(50) NOT NULL,
    AREA_ID Varchar(50),               -- 推測（地域番号）
    CONCENT Varchar(50),               -- '同意する' で同意済み
    CARE_NUM Varchar(50),              -- 推測（介護保険者番号）
    KAIGO Varchar(50),                 -- 推測（要介護状態区分コード）
    KAIGO_LEVEL Varchar(50),           -- 推測
    NYUGAI_KBN Varchar(10),
    NYUIN_DATE Date,
    TAIIN_DATE Date,
    BYOTO Varchar(100),                -- 推測（病棟）
    NYUIN_MONEY Varchar(50),           -- 推測（入院時支払い金額）
    PRIMARY KEY (PTID));

/* 保険情報（9列、FBDBCreate が START_STR, END_STR, DEL_FLG, HONKZK_KBN を追加して13列） */
CREATE TABLE INSURANCE(
    PTID Varchar(50) NOT NULL,
    RENNUM Varchar(10) NOT NULL,
    SYUBETSU Varchar(50),
    NAME Varchar(200),
    HOKENSYA_BANGO Varchar(20),
    KIGO Varchar(100),
    BANGO Varchar(100),
    START_DATE Date,
    END_DATE Date,
    PRIMARY KEY (PTID, RENNUM));

/* 公費情報（7列、FBDBCreate が START_STR, END_STR, DEL_FLG を追加して10列） */
CREATE TABLE KOUHI(
    PTID Varchar(50) NOT NULL,
    RENNUM Varchar(10) NOT NULL,
    NAME Varchar(200),
    FUTAN_NUM Varchar(20),             -- 推測（負担者番号）
    JYUKYU_NUM Varchar(20),            -- 推測（受給者番号）
    START_DATE Date,
    END_DATE Date,
    PRIMARY KEY (PTID, RENNUM));

/* 診療行為（16列、FBDBCreate が ZAITEN を追加して17列） */
CREATE TABLE EXAMINATION(
    PTID Varchar(50) NOT NULL,
    SRYYMD Date,
    DENPYO_NO Integer,
    RENNUM Integer,
    NYUGAIKBN Varchar(10),
    SRYKA Varchar(10),
    DRCD Varchar(20),
    BUNDLE_ID Integer,
    SYUKBN Varchar(10),
    KBN Varchar(10),
    SRYCD Varchar(20),
    JLACCD Varchar(20),
    NAME Blob Sub_Type 0,
    SURYO Varchar(20),
    KAISU Varchar(20),
    UNIT Varchar(50));

/* 病名（19列、FBDBCreate が CLASS1, CLASS2 を追加して21列） */
CREATE TABLE DISEASE(
    PTID Varchar(50) NOT NULL,
    SRYKA Varchar(10),
    SRYYMD Date,
    RENNUM Integer NOT NULL,
    BYOMEI Blob Sub_Type 0,
    HKNBYOMEICD Varchar(20),
    BYOMEICD1 Varchar(20),             -- 推測
    BYOMEICD2 Varchar(20),             -- 推測
    BYOMEICD3 Varchar(20),             -- 推測
    BYOMEICD4 Varchar(20),             -- 推測
    BYOMEICD5 Varchar(20),             -- 推測
    MANSEIKBN Varchar(10),             -- 推測
    NYUGAIKBN Varchar(10),             -- 推測
    TENKIKBN Varchar(20),              -- '' / 治癒 / 中止 / 死亡 / 移行
    TENKIYMD Date,
    UTAGAIFLG Varchar(10),
    SYUBYOFLG Varchar(10),
    BYOMEIHENFLG Varchar(10),          -- 推測
    HKNBYOMEIFLG Varchar(10),          -- 推測
    PRIMARY KEY (PTID, RENNUM));

/* 患者メモ（6列） */
CREATE TABLE MEMO(
    PTID Varchar(50) NOT NULL,
    SRYYMD Date,
    KBN Integer,                       -- 1:メモ1 2:メモ2
    RENNUM Integer,
    SRYKA Varchar(10),
    MEMO Blob Sub_Type 0               -- 推測（メモ本文、UTF-8）
    );

/* バイタル */
CREATE TABLE VITAL(
    PTID Varchar(50) NOT NULL,
    VITALYMD TimeStamp NOT NULL,       -- 測定日時
    HEIGHT Varchar(20),
    WEIGHT Varchar(20),
    AC Varchar(20),                    -- 腹囲
    BPH Varchar(20),
    BPL Varchar(20),
    BT Varchar(20),
    SMOKE Varchar(20),
    SMOKE_NUM Varchar(20),
    SPO2 Varchar(20),
    PRIMARY KEY (PTID, VITALYMD));

/* 検査結果（ヘッダ） */
CREATE TABLE INSPECTION(
    PTID Varchar(50) NOT NULL,
    KENSAYMD Date NOT NULL,
    IRAI_NO Varchar(50) NOT NULL,
    TOSEKI Varchar(20),
    SYOKUJI Varchar(20),
    NINSIN Varchar(20),
    NYUGAI_KBN Varchar(10),
    SAISYUYMD TimeStamp,
    COMMENT Varchar(1000),
    PRIMARY KEY (PTID, KENSAYMD, IRAI_NO));

/* 検査結果（明細） */
CREATE TABLE INSPECTION_SUB(
    PTID Varchar(50) NOT NULL,
    KENSAYMD Date NOT NULL,
    IRAI_NO Varchar(50) NOT NULL,
    CODE Varchar(50) NOT NULL,
    NAME Varchar(200),
    KEKKA Varchar(100),
    UNIT Varchar(50),
    HL Varchar(10),
    SEIJOCHI Varchar(100),
    SEIJOCHI1 Varchar(50),
    SEIJOCHI2 Varchar(50),
    PRIMARY KEY (PTID, KENSAYMD, IRAI_NO, CODE));

/* 文書（FBDBCreate が SUB_TITLE, UPDATE_YMD, DOC_PATH を追加） */
CREATE TABLE DOCUMENT(
    ID Integer NOT NULL,               -- DOCUMENT_SEQ
    PTID Varchar(50) NOT NULL,
    DOCYMD Date,
    DOCTYPE Integer,                   -- 0:紹介状
    TITLE Varchar(500),
    CREATERID Integer,                 -- 作成者（USERS.ID）
    COMMENT1 Blob Sub_Type 0,
    COMMENT2 Blob Sub_Type 0,
    COMMENT3 Blob Sub_Type 0,
    COMMENT4 Blob Sub_Type 0,
    COMMENT5 Blob Sub_Type 0,
    COMMENT6 Blob Sub_Type 0,
    COMMENT7 Blob Sub_Type 0,
    PRIMARY KEY (ID));

/* 文書添付（列はすべて推測） */
CREATE TABLE DOCUMENT_SUB(
    ID Integer NOT NULL,               -- DOCUMENT_SUB_SEQ
    DOC_ID Integer,                    -- DOCUMENT.ID
    PTID Varchar(50),
    FILE_NAME Varchar(1000),
    UPDATETIME TimeStamp,
    PRIMARY KEY (ID));

/* 自院情報（NAME 以外は推測） */
CREATE TABLE HOSPITAL(
    ID Integer NOT NULL,
    HOSP_ID Varchar(20),               -- 医療機関コード
    NAME Varchar(200),
    NAME2 Varchar(200),
    POST Varchar(20),
    ADRS1 Varchar(500),
    ADRS2 Varchar(500),
    TEL Varchar(50),
    FAX Varchar(50),
    DOCTOR_NAME Varchar(100),          -- 医療機関責任者名
    UPDATETIME TimeStamp,
    PRIMARY KEY (ID));

/* 紹介先（列はすべて推測、FBDBCreate が SEL_COUNT, CLASS, KENSA1～5 を追加） */
CREATE TABLE DESTINATION(
    ID Integer NOT NULL,
    HOSP_NAME Varchar(200),            -- 医療機関名
    KA Varchar(100),                   -- 診療科
    DOCTOR_NAME Varchar(100),          -- 医師名
    TEL Varchar(50),
    FAX Varchar(50),
    EMAIL Varchar(200),
    BIKO Varchar(1000),
    UPDATETIME TimeStamp,
    PRIMARY KEY (ID));

/* 定型文（ID 以外は推測、FBDBCreate が HYOJI, IS_ORCA, SUB1, SUB2 を追加） */
CREATE TABLE FIXED(
    ID Integer NOT NULL,
    TITLE Varchar(500),
    CONTENT Varchar(4000),
    UPDATETIME TimeStamp,
    PRIMARY KEY (ID));

/* ユーザー（FBDBCreate が SUB3～SUB6 を追加） */
CREATE TABLE USERS(
    ID Integer NOT NULL,
    NAME Varchar(100),                 -- ログイン名
    PASSWORD Varchar(100),             -- ログインパスワード（平文）
    ROLL Varchar(1),                   -- 0:管理者 1:一般
    BACKUP Varchar(1),                 -- 1:終了時バックアップ可
    DOCTOR Varchar(1),                 -- 1:医師
    DOCTOR_NAME Varchar(100),          -- 医師名（姓 名）
    SUB1 Varchar(512),
    SUB2 Varchar(512),                 -- 診療科
    PRIMARY KEY (ID));

CREATE GENERATOR DOCUMENT_SEQ;
CREATE GENERATOR DOCUMENT_SUB_SEQ;

/* 初期管理者（admin / admin） */
INSERT INTO USERS (ID, NAME, PASSWORD, ROLL, BACKUP, DOCTOR, DOCTOR_NAME, SUB1, SUB2)
    VALUES (1, 'admin', 'admin', '0', '1', '0', '', '', '');

COMMIT;
