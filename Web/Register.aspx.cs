/*
 * Runs a license application page. On every request it decides whether this machine may apply; on
 * submit it validates the form, posts the application to a remote service and records the result.
 * Page_Load must set the system type on sf and the connection string on db before CheckDefault or
 * btnAdd_Click uses those shared helpers. CheckDefault compares local BS_Register rows for the
 * machine's MAC with a remote check, then switches among three panels. btnAdd_Click reruns
 * CheckDefault, applies the field rules in order and keeps the first failure, then stores a
 * BS_Register row and creates the default admin account.
 */
namespace Galsalor
{
    using RegisterClientDatabase;
    using RegisterClientFunction;
    using System;
    using System.Data;
    using System.Text;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Implementing IRequiresSessionState makes ASP.NET give this page read and write access to
    /// session state.
    /// </summary>
    public class Register : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {

        #region 页面控件

        protected Label LabMsg;
        protected TextBox TxtUser;
        protected TextBox TxtPassword;
        protected TextBox TxtCustName;
        protected TextBox TxtDomainName;
        protected TextBox TxtContacts;
        protected TextBox TxtQQ;
        protected TextBox TxtTelePhone;
        protected TextBox TxtEmail;
        protected TextBox TxtIPName;
        protected TextBox TxtMAC;
        protected Button btnAdd;
        protected Panel Panel1;
        protected Label LabInfo;
        protected Panel Panel2;
        protected Label LabError;
        protected Panel Panel3;
        protected HtmlForm Form1;

        #endregion

        /// <summary>
        /// These helpers are created with the page instance, so each request gets its own pair.
        /// Page_Load configures both before any other method here uses them.
        /// </summary>
        ClientFunction sf = new ClientFunction();
        ClassDatabase db = new ClassDatabase();

        #region 属性方法

        /// <summary>
        /// Casts the request's profile to DefaultProfile. The cast throws InvalidCastException if
        /// the configured profile is of another type.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)this.Context.Profile;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        #endregion

        #region 事件方法

        /// <summary>
        /// Runs on the first request and on every postback before btnAdd_Click, so a submit runs
        /// CheckDefault twice. The button script calls the postback reference before disabling the
        /// button, because a disabled button is not submitted with the form. Disabling and
        /// relabelling it blocks a second click while the request runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            //设置系统类别
            sf.InSysType = "A06";
            //数据库连接串
            db.ConnKeyStr = JW_DBUtility.WebConnection.ConnectionString;

            //检查是否有申请
            CheckDefault();
            //加载控件事件
            this.btnAdd.Attributes.Add("onclick", ClientScript.GetPostBackEventReference(this.btnAdd, "Click") + ";this.disabled=true; this.value='请求中…';this.style.backgroundColor='#FFFFC0';");
        }


        /// <summary>
        /// 检查是否申请过授权
        /// </summary>
        protected bool CheckDefault()
        {
            // Stays true unless a remote reply, an exception or a matching local key rejects the
            // machine. If no rows match this MAC, the loop never runs and the machine may apply.
            bool boolCheck = true;
            //提示信息
            string strMsg = "";
            // Prefix for the prompt passed to InitDefault. It is replaced below when the table
            // already holds any row.
            string strResult = "首次申请！";

            //获到MAC地址
            string strMAC = sf.GetMAC();
            // GetMAC's value is split on '|': element 0 is the MAC and element 1 the IP name, as
            // InitDefault reads them.
            string[] argsGetMAC = strMAC.Split('|');


            string strHIDCode = "";
            // The key computed locally from the MAC. It is both sent to the check service and
            // compared with each stored MACCode.
            string strMacCodeForKey = sf.GetMacCodeForKey(argsGetMAC[0]);
            // SqlEscape doubles any single quote in the MAC before it is placed between quotes in
            // the query.
            string strSqlText = "select MACCode,HIDCode from BS_Register where MAC='" + SqlEscape(argsGetMAC[0]) + "'";
            DataTable dt = db.SqlDataTable(strSqlText);
            // Checks every stored row for this MAC in turn and stops at the first rejection.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                strHIDCode = dt.Rows[i][1].ToString();
                //向服务器验证授权
                try
                {
                    string strRequestUrl = "http://register.example/RegisterCheckServer.aspx?SysType=A06&MAC=" + argsGetMAC[0] + "&MACCode=" + strMacCodeForKey + "&HIDCode=" + strHIDCode;
                    string strClassName = "test";
                    string strResults = sf.RequestPost(strClassName, strRequestUrl, true);
                    // Only Err1 and Err2 keep the machine eligible. Err0 and Err3 set their error
                    // messages, and any other reply is treated as the server already holding an
                    // authorization.
                    switch (strResults)
                    {
                        case "Err0":
                            boolCheck = false;
                            strMsg = "连接服务器异常，请稍后再试！";
                            break;
                        case "Err1":
                            boolCheck = true;
                            break;
                        case "Err2":
                            boolCheck = true;
                            break;
                        case "Err3":
                            boolCheck = false;
                            strMsg = "授权检查失败，请稍后再试！";
                            break;
                        default:
                            boolCheck = false;
                            strMsg = "服务器已经授权，不需要重复申请，若有问题请联系客服！";
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // A failed request counts as a rejection; the message shown is the code Err0
                    // itself rather than descriptive text.
                    boolCheck = false;
                    //抛出异常信息
                    strMsg = "Err0";
                }

                //如果MAC相同检查加密特征码是否和本地相同，相同表示授权过，不相同表示更换机器授权！
                if (boolCheck && strMacCodeForKey == dt.Rows[i][0].ToString())
                {
                    // Example: if the stored MACCode equals the key from GetMacCodeForKey, this
                    // machine was authorized before and may not apply again. A different stored
                    // code lets the loop continue, which is treated as a changed machine.
                    boolCheck = false;
                    strMsg = "本地已经授权，不需要重复申请，若有问题请联系客服！";
                }

                //如果有错误退出此次检查
                if (!boolCheck) break;
            }

            // Looks at any row at all, not only rows for this MAC. With no row for this MAC but
            // one for another machine, the prompt becomes the machine-changed message.
            if (boolCheck)
            {
                strSqlText = "select top 1 MACCode,HIDCode from BS_Register";
                dt = db.SqlDataTable(strSqlText);
                if (dt.Rows.Count > 0)
                {
                    strResult = "机器码变更，重新申请授权！";
                }
            }

            if (boolCheck)
            {
                // InitDefault sets the panels too; the three assignments after it override those,
                // so this order decides which panel is shown.
                InitDefault(strResult);
                Panel1.Visible = true;
                Panel2.Visible = false;
                Panel3.Visible = false;
                return true;
            }
            else
            {
                Panel1.Visible = false;
                Panel2.Visible = false;
                Panel3.Visible = true;
                LabMsg.Text = "资料检查错误";
                LabError.Text = strMsg;
                // Queues a startup call to ChangeMsgClass('Danger'). ASP.NET emits a script once
                // per type and key, so repeated registrations in one request add nothing.
                this.Page.ClientScript.RegisterStartupScript(this.Page.GetType(), "", "ChangeMsgClass('Danger')", true);
                return false;
            }
        }

        /// <summary>
        /// 初始化授权申请资料
        /// </summary>
        protected void InitDefault(string str)
        {
            //获到MAC地址
            string strMAC = sf.GetMAC();
            //检查MAC
            if (string.IsNullOrEmpty(strMAC))
            {
                // Without a MAC the machine fields stay blank, and btnAdd_Click later refuses the
                // application at its IPName and MAC check.
                LabMsg.Text = "无法申请授权！";
                this.Page.ClientScript.RegisterStartupScript(this.Page.GetType(), "", "ChangeMsgClass('Danger')", true);
            }
            else
            {
                string newStr = strMAC;
                string[] strs = newStr.Split('|');
                // Index 1 holds the IP name and index 0 the MAC. The value needs at least one '|',
                // or strs[1] throws IndexOutOfRangeException.
                TxtIPName.Text = strs[1].ToString();
                TxtMAC.Text = strs[0].ToString();
                LabMsg.Text = str + "请输入授权资料";
            }
            Panel1.Visible = false;
            Panel2.Visible = true;
            Panel3.Visible = false;
        }

        /// <summary>
        /// 提交授权申请
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {

            // Each rule block below runs only while boolCheck is true. The message kept therefore
            // comes from the first failing rule, in the order user, password, company, domain,
            // contact, QQ, phone, email, machine data.
            bool boolCheck = true;
            string strMsg = "";
            // The password is read as typed; unlike the other fields it is not passed through
            // InitString.
            string strPassword = TxtPassword.Text.ToString();
            string strUserName = TxtUser.Text.ToString();
            string strIPName = TxtIPName.Text.ToString();
            string strMAC = TxtMAC.Text.ToString();
            string strCustName = TxtCustName.Text.ToString();
            string strDomainName = TxtDomainName.Text.ToString();
            string strContacts = TxtContacts.Text.ToString();
            string strQQ = TxtQQ.Text.ToString();
            string strTelePhone = TxtTelePhone.Text.ToString();
            string strEmail = TxtEmail.Text.ToString();
            string strMacCode = "";
            // Defaults used when the reply has fewer parts. Indexes 0 to 2 feed GID, HID and
            // HIDCode.
            string[] resultArgs = { "1", "2", "3", "4"};

            #region 转换非法字符
            //去掉空格
            strUserName = sf.InitString(strUserName);
            strIPName = sf.InitString(strIPName);
            strMAC = sf.InitString(strMAC);
            strCustName = sf.InitString(strCustName);
            strDomainName = sf.InitString(strDomainName);
            strContacts = sf.InitString(strContacts);
            strQQ = sf.InitString(strQQ);
            strTelePhone = sf.InitString(strTelePhone);
            strEmail = sf.InitString(strEmail);
            #endregion

            //重新检查
            if (!CheckDefault())
            {
                // CheckDefault has already put its reason in LabError and shown the error panel,
                // so strMsg is left empty here.
                boolCheck = false;
                strMsg = "";
            }

            #region 检查管理员账号
            if (boolCheck)
            {
                if (string.IsNullOrEmpty(strUserName))
                {
                    boolCheck = false;
                    strMsg = "请输入管理员账号";
                }
                else if (strUserName.Length > 20)
                {
                    boolCheck = false;
                    strMsg = "管理员账号太长";
                }
                else if (strUserName.IndexOf("&") >= 0)
                {
                    boolCheck = false;
                    strMsg = "不允许使用特殊字符&";
                }
            }
            #endregion

            #region 检查管理员密码
            if (boolCheck)
            {
                if (string.IsNullOrEmpty(strPassword))
                {
                    boolCheck = false;
                    strMsg = "请输入管理员密码";
                }
                else if (strPassword.Length > 20)
                {
                    boolCheck = false;
                    strMsg = "管理员密码太长";
                }
                else if (strPassword.IndexOf("'") >= 0)
                {
                    boolCheck = false;
                    strMsg = "管理员密码不允许使用单引号";
                }
            }
            #endregion

            #region 检查单位名称
            if (boolCheck)
            {
                if (string.IsNullOrEmpty(strCustName))
                {
                    boolCheck = false;
                    strMsg = "请输入单位名称";
                }
                else if (strCustName.Length > 30)
                {
                    boolCheck = false;
                    strMsg = "单位名称太长";
                }
                else if (strCustName.IndexOf("&") >= 0)
                {
                    boolCheck = false;
                    strMsg = "不允许使用特殊字符&";
                }
            }
            #endregion

            #region 检查系统域名
            if (boolCheck)
            {
                if (string.IsNullOrEmpty(strDomainName)||strDomainName=="http://")
                {
                    boolCheck = false;
                    strMsg = "请输入系统域名";
                }
                else if (strDomainName.Length > 50)
                {
                    boolCheck = false;
                    strMsg = "系统域名太长";
                }
                else if (strDomainName.IndexOf("&") >= 0)
                {
                    boolCheck = false;
                    strMsg = "不允许使用特殊字符&";
                }
            }
            #endregion

            #region 检查联系人
            if (boolCheck)
            {
                if (string.IsNullOrEmpty(strContacts))
                {
                    boolCheck = false;
                    strMsg = "请输入联系人";
                }
                else if (strContacts.Length > 20)
                {
                    boolCheck = false;
                    strMsg = "联系人太长";
                }
                else if (strContacts.IndexOf("&") >= 0)
                {
                    boolCheck = false;
                    strMsg = "不允许使用特殊字符&";
                }
            }
            #endregion

            #region 检查QQ
            if (boolCheck)
            {
                // The length and emptiness rules run first; the final rule leaves the digit test
                // to sf.IsNumeric.
                if (string.IsNullOrEmpty(strQQ))
                {
                    boolCheck = false;
                    strMsg = "请输入QQ";
                }
                else if (strQQ.Length > 20)
                {
                    boolCheck = false;
                    strMsg = "QQ太长";
                }
                else if (sf.IsNumeric(strQQ) != true)
                {
                    boolCheck = false;
                    strMsg = "QQ必须是数字";
                }
            }
            #endregion

            #region 检查电话
            if (boolCheck)
            {
                if (string.IsNullOrEmpty(strTelePhone))
                {
                    boolCheck = false;
                    strMsg = "请输入电话";
                }
                else if (strTelePhone.Length > 20)
                {
                    boolCheck = false;
                    strMsg = "电话太长";
                }
                else if (strTelePhone.IndexOf("&") >= 0)
                {
                    boolCheck = false;
                    strMsg = "不允许使用特殊字符&";
                }
            }
            #endregion

            #region 检查邮箱
            if (boolCheck)
            {
                if (string.IsNullOrEmpty(strEmail))
                {
                    boolCheck = false;
                    strMsg = "请输入邮箱";
                }
                else if (strEmail.Length > 50)
                {
                    boolCheck = false;
                    strMsg = "邮箱太长";
                }
                else if (strEmail.IndexOf("&") >= 0)
                {
                    boolCheck = false;
                    strMsg = "不允许使用特殊字符&";
                }
                else if (strEmail.IndexOf("@") < 0 || strEmail.IndexOf(".") < 1)
                {
                    boolCheck = false;
                    strMsg = "邮箱格式错误";
                }
            }
            #endregion

            #region 检查IPName和MAC
            if (boolCheck)
            {
                // These come from the fields InitDefault filled from GetMAC; empty ones mean the
                // machine data could not be read.
                if (string.IsNullOrEmpty(strIPName) || string.IsNullOrEmpty(strMAC))
                {
                    boolCheck = false;
                    strMsg = "无法取得完整系统资料，拒绝授权！";
                }
            }
            #endregion

            #region 提交资料
            if (boolCheck)
            {
                try
                {
                    // Both times use the same sortable text form. EndTime is exactly 180 days
                    // after AddTime, so an AddTime at noon gives an EndTime at noon 180 days
                    // later.
                    string strAddTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
                    string strEndTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now.AddDays(180));
                    //计算加密机器码
                    strMacCode = sf.GetMacCodeForKey(strMAC);

                    // Sends every field, including the password and the computed MACCode, as query
                    // parameters of the request made through sf.RequestPost.
                    string strRequestUrl = "http://register.example/RegisterServer.aspx?SysType=A06&IPName=" + strIPName + "&MAC=" + strMAC + "&UserName=" + strUserName + "&Password=" + strPassword + "&CustName=" + strCustName + "&DomainName=" + strDomainName + "&MACCode=" + strMacCode + "&Contacts=" + strContacts + "&QQ=" + strQQ + "&TelePhone=" + strTelePhone + "&Email=" + strEmail;
                    string strClassName = "test";
                    string strResults = sf.RequestPost(strClassName, strRequestUrl, true);
                    // Err0 to Err5 each abort with their own message; any other reply is taken as
                    // a successful comma-separated result.
                    switch (strResults)
                    {
                        case "Err0":
                            boolCheck = false;
                            strMsg = "连接服务器异常";
                            break;
                        case "Err1":
                            boolCheck = false;
                            strMsg = "提交的资料缺失";
                            break;
                        case "Err2":
                            boolCheck = false;
                            strMsg = "服务器返回资料错误";
                            break;
                        case "Err3":
                            boolCheck = false;
                            strMsg = "该MAC重复申请";
                            break;
                        case "Err4":
                            boolCheck = false;
                            strMsg = "服务器保存申请资料错误";
                            break;
                        case "Err5":
                            boolCheck = false;
                            strMsg = "该MAC已超过允许的授权次数";
                            break;
                        default:
                            // Appending ",2,3,4" guarantees at least four parts. Example:
                            // "15,ABC,XYZ" becomes {"15","ABC","XYZ","2","3","4"}. A bare "15"
                            // becomes {"15","2","3","4"}, so HID is "2" and HIDCode "3".
                            strResults = strResults + ",2,3,4";
                            resultArgs = strResults.Split(',');
                            boolCheck = true;
                            break;
                    }

                    if (boolCheck)
                    {
                        #region 保存申请

                        StringBuilder strSaveSql = new StringBuilder();
                        // A row is inserted only if none has this MAC with the returned HID, so
                        // resubmitting the same reply adds no duplicate row.
                        if (!db.IsExistInTable("select top 1 ID from BS_Register where MAC='" + strMAC+"' and HID='" + SqlEscape(resultArgs[1])+"'"))
                        {
                            strSaveSql.Append(" insert into BS_Register(GID,IPName,MACCode,AddTime,MAC,CustName,DomainName,EndTime,HID,HIDCode,");
                            strSaveSql.Append(" Contacts,QQ,TelePhone,Email) ");

                            // GID must parse as an Int32. Otherwise Convert.ToInt32 throws
                            // FormatException, which the catch below reports with its message
                            // appended.
                            strSaveSql.AppendFormat(" values('{0}',", Convert.ToInt32(resultArgs[0]));
                            strSaveSql.AppendFormat(" '{0}',", strIPName);
                            strSaveSql.AppendFormat(" '{0}',", SqlEscape(strMacCode));
                            strSaveSql.AppendFormat(" '{0}',", strAddTime);
                            strSaveSql.AppendFormat(" '{0}',", strMAC);
                            strSaveSql.AppendFormat(" '{0}',", strCustName);

                            strSaveSql.AppendFormat(" '{0}',", strDomainName);
                            strSaveSql.AppendFormat(" '{0}',", strEndTime);

                            strSaveSql.AppendFormat(" '{0}',", SqlEscape(resultArgs[1]));
                            strSaveSql.AppendFormat(" '{0}',", SqlEscape(resultArgs[2]));
                            strSaveSql.AppendFormat(" '{0}',", strContacts);
                            strSaveSql.AppendFormat(" '{0}',", strQQ);
                            strSaveSql.AppendFormat(" '{0}',", strTelePhone);
                            strSaveSql.AppendFormat(" '{0}')", strEmail);

                            // Executes the insert. Any exception here skips admin creation and
                            // lands in the catch.
                            db.ExcuteCommandSql(strSaveSql.ToString());
                        }


                        //创建系统用户

                        JW_BLL.SOLLAZO_TeacherBasic_BLL reg = new JW_BLL.SOLLAZO_TeacherBasic_BLL();
                        // Runs whether or not a row was inserted above. A false result turns the
                        // whole application into a failure, even though the stored row remains.
                        bool isCreate = reg.CreateDefaultSystemAdmin(strUserName, strPassword);
                        if (isCreate == false)
                        {
                            boolCheck = false;
                            strMsg = "创建系统用户失败！";
                        }

                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the request, parsing, the insert or user creation is
                    // reported with the exception's message appended.
                    boolCheck = false;
                    strMsg = "申请授权失败,请重新申请" + ex.Message;
                }

            }
            #endregion
            if (boolCheck)
            {
                LabMsg.Text = "申请授权成功";
                // Shows the returned HID and the locally computed MACCode. The text is set as
                // markup, with <br> separating the lines.
                LabInfo.Text = "管理员账号: " + strUserName + "<br>客户标识码: " + resultArgs[1] + "<br>合法授权码: " + strMacCode + "";
                Panel1.Visible = false;
                Panel2.Visible = true;
                Panel3.Visible = false;

            }
            else
            {
                // On failure the first failed rule's message replaces the prompt. It is empty when
                // CheckDefault rejected the machine.
                LabMsg.Text = strMsg;
                this.Page.ClientScript.RegisterStartupScript(this.Page.GetType(), "", "ChangeMsgClass('Danger')", true);
            }
        }
        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Doubles each single quote for use inside a SQL string literal and passes null
            // through unchanged; for example O'Neil becomes O''Neil.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
