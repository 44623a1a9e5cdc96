-- JW (academic affairs) database schema, SQL Server dialect: the 17 SOLLAZO_* tables of JW_DAL and the
-- licence table BS_Register. Tables only, no rows (the first administrator is created by the
-- licence registration page). Statements are separated by GO lines; referenced tables come first.

CREATE TABLE SOLLAZO_SchoolYear (
    sy_id uniqueidentifier PRIMARY KEY,
    sy_index int IDENTITY(1,1),
    sy_name nvarchar(50),
    sy_sort int,
    sy_cdate datetime
)
GO

CREATE TABLE SOLLAZO_Term (
    t_id uniqueidentifier PRIMARY KEY,
    t_syid uniqueidentifier REFERENCES SOLLAZO_SchoolYear(sy_id),
    t_index int IDENTITY(1,1),
    t_name nvarchar(50),
    t_sort int,
    t_cdate datetime
)
GO

CREATE TABLE SOLLAZO_Grade (
    g_id uniqueidentifier PRIMARY KEY,
    g_index int IDENTITY(1,1),
    g_name nvarchar(50),
    g_sort int,
    g_cdate datetime
)
GO

CREATE TABLE SOLLAZO_Class (
    c_id uniqueidentifier PRIMARY KEY,
    c_tid uniqueidentifier REFERENCES SOLLAZO_Term(t_id),
    c_grade uniqueidentifier REFERENCES SOLLAZO_Grade(g_id),
    c_index int IDENTITY(1,1),
    c_name nvarchar(50),
    c_sort int,
    c_cdate datetime
)
GO

CREATE TABLE SOLLAZO_Subject (
    s_id uniqueidentifier PRIMARY KEY,
    s_index int IDENTITY(1,1),
    s_name nvarchar(50),
    s_sort int,
    s_cdate datetime,
    s_note nvarchar(50)
)
GO

CREATE TABLE SOLLAZO_TestItem (
    ti_id uniqueidentifier PRIMARY KEY,
    ti_index int IDENTITY(1,1),
    ti_sort int,
    ti_name nvarchar(50),
    ti_udate datetime,
    ti_note nvarchar(50)
)
GO

CREATE TABLE SOLLAZO_AttendanceType (
    at_id uniqueidentifier PRIMARY KEY,
    at_index int IDENTITY(1,1),
    at_sort int,
    at_name nvarchar(50),
    at_cdate datetime
)
GO

CREATE TABLE SOLLAZO_TeacherBasic (
    tb_id uniqueidentifier PRIMARY KEY,
    tb_index int IDENTITY(1,1),
    tb_number nvarchar(50),
    tb_name nvarchar(10),
    tb_sex nvarchar(2),
    tb_bdate datetime,
    tb_native nvarchar(50),
    tb_nation nvarchar(50),
    tb_zzmm nvarchar(50),
    tb_degree nvarchar(50),
    tb_title nvarchar(50),
    tb_post nvarchar(50),
    tb_eage int,
    tb_bzrnx int,
    tb_grade nvarchar(50),
    tb_cdate datetime,
    tb_note nvarchar(255),
    tb_importKey nvarchar(36),
    tb_user nvarchar(50),
    tb_pass nvarchar(50),
    tb_isAdmin bit NOT NULL DEFAULT 0,
    tb_isUse bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE SOLLAZO_StudentBasic (
    sb_id uniqueidentifier PRIMARY KEY,
    sb_index int IDENTITY(1,1),
    sb_year nvarchar(50),
    sb_number nvarchar(50),
    sb_name nvarchar(50),
    sb_sex nvarchar(2),
    sb_bdate datetime,
    sb_rxdate datetime,
    sb_native nvarchar(50),
    sb_lxdh nvarchar(50),
    sb_address nvarchar(255),
    sb_ybyxx nvarchar(50),
    sb_zp nvarchar(500),
    sb_cdate datetime,
    sb_note nvarchar(255),
    sb_importKey nvarchar(36),
    sb_pass nvarchar(100)
)
GO

CREATE TABLE SOLLAZO_TeacherClass (
    tc_id uniqueidentifier PRIMARY KEY,
    tc_sort int,
    tc_index int IDENTITY(1,1),
    tc_cid uniqueidentifier REFERENCES SOLLAZO_Class(c_id),
    tc_tbid uniqueidentifier REFERENCES SOLLAZO_TeacherBasic(tb_id),
    tc_cdate datetime
)
GO

CREATE TABLE SOLLAZO_Class_Student (
    cs_id uniqueidentifier PRIMARY KEY,
    cs_index int IDENTITY(1,1),
    cs_sort int,
    cs_cid uniqueidentifier REFERENCES SOLLAZO_Class(c_id),
    cs_sbid uniqueidentifier REFERENCES SOLLAZO_StudentBasic(sb_id),
    cs_udate datetime
)
GO

CREATE TABLE SOLLAZO_Class_Subject (
    ct_id uniqueidentifier PRIMARY KEY,
    ct_index int IDENTITY(1,1),
    ct_sort int,
    ct_cid uniqueidentifier REFERENCES SOLLAZO_Class(c_id),
    ct_sid uniqueidentifier REFERENCES SOLLAZO_Subject(s_id),
    ct_tbid uniqueidentifier REFERENCES SOLLAZO_TeacherBasic(tb_id),
    ct_udate datetime
)
GO

CREATE TABLE SOLLAZO_Result (
    r_id uniqueidentifier PRIMARY KEY,
    r_sbid uniqueidentifier REFERENCES SOLLAZO_StudentBasic(sb_id),
    r_ctid uniqueidentifier REFERENCES SOLLAZO_Class_Subject(ct_id),
    r_tiid uniqueidentifier REFERENCES SOLLAZO_TestItem(ti_id),
    r_index int IDENTITY(1,1),
    r_score decimal(18,2),
    r_udate datetime
)
GO

CREATE TABLE SOLLAZO_Attendance (
    a_id uniqueidentifier PRIMARY KEY,
    a_index int IDENTITY(1,1),
    a_sort int,
    a_cid uniqueidentifier REFERENCES SOLLAZO_Class(c_id),
    a_atid uniqueidentifier REFERENCES SOLLAZO_AttendanceType(at_id),
    a_sbid uniqueidentifier REFERENCES SOLLAZO_StudentBasic(sb_id),
    a_note nvarchar(500),
    a_date datetime
)
GO

CREATE TABLE SOLLAZO_Award (
    a_id uniqueidentifier PRIMARY KEY,
    a_index int IDENTITY(1,1),
    a_sort int,
    a_cid uniqueidentifier REFERENCES SOLLAZO_Class(c_id),
    a_title nvarchar(150),
    a_content text,
    a_sbid uniqueidentifier REFERENCES SOLLAZO_StudentBasic(sb_id),
    a_cdate datetime
)
GO

CREATE TABLE SOLLAZO_Punishment (
    p_id uniqueidentifier PRIMARY KEY,
    p_index int IDENTITY(1,1),
    p_sort int,
    p_cid uniqueidentifier REFERENCES SOLLAZO_Class(c_id),
    p_title nvarchar(150),
    p_content text,
    p_sbid uniqueidentifier REFERENCES SOLLAZO_StudentBasic(sb_id),
    p_cdate datetime
)
GO

CREATE TABLE SOLLAZO_Comment (
    c_id uniqueidentifier PRIMARY KEY,
    c_index int IDENTITY(1,1),
    c_cid uniqueidentifier REFERENCES SOLLAZO_Class(c_id),
    c_sort int,
    c_content nvarchar(2000),
    c_sbid uniqueidentifier REFERENCES SOLLAZO_StudentBasic(sb_id),
    c_cdate datetime
)
GO

CREATE TABLE BS_Register (
    ID int IDENTITY(1,1) PRIMARY KEY,
    GID int,
    IPName nvarchar(50),
    MACCode nvarchar(100),
    AddTime datetime,
    MAC nvarchar(50),
    CustName nvarchar(30),
    DomainName nvarchar(50),
    EndTime datetime,
    HID nvarchar(50),
    HIDCode nvarchar(100),
    Contacts nvarchar(20),
    QQ nvarchar(20),
    TelePhone nvarchar(20),
    Email nvarchar(50)
)
GO
