using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using JW_BLL;
using JW_Model;

namespace JW.Tests
{
    /// <summary>A browser on the running site (test.sh starts it at 127.0.0.1:8080): GET pages, post forms back.</summary>
    public class Browser
    {
        public const string Root = "http://127.0.0.1:8080";
        public readonly CookieContainer Cookies = new CookieContainer();
        private readonly HttpClient client;
        public string LastUrl;

        public Browser()
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }) { Timeout = TimeSpan.FromMinutes(3) };
        }

        public string Get(string url)
        {
            return Read(client.GetAsync(Root + url).Result);
        }

        /// <summary>GETs the page, then posts its form back with the given fields and the named button.</summary>
        public string Submit(string url, IDictionary<string, string> fields, string button, IDictionary<string, byte[]> files = null)
        {
            return PostBack(url, Get(url), fields, button, files);
        }

        /// <summary>Posts the form of an already fetched page back, as a browser does; a file's key is its field, or "field:file name".</summary>
        public string PostBack(string url, string page, IDictionary<string, string> fields, string button, IDictionary<string, byte[]> files = null)
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            }
            foreach (var f in fields)
            {
                form[f.Key] = f.Value;
            }
            if (button != null)
            {
                form[button] = "x";
            }
            HttpContent content;
            if (files == null)
            {
                content = new FormUrlEncodedContent(form);
            }
            else
            {
                var multipart = new MultipartFormDataContent();
                foreach (var f in form)
                {
                    multipart.Add(new StringContent(f.Value), f.Key);
                }
                foreach (var f in files)
                {
                    string[] name = f.Key.Split(':');
                    multipart.Add(new ByteArrayContent(f.Value), name[0], name.Length > 1 ? name[1] : f.Key.EndsWith("xls") ? "upload.xls" : "photo.gif");
                }
                content = multipart;
            }
            return Read(client.PostAsync(Root + url, content).Result);
        }

        private string Read(HttpResponseMessage response)
        {
            LastUrl = response.RequestMessage.RequestUri.AbsolutePath;
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Logs in through the login page's form.</summary>
        public string Login(string user, string pass)
        {
            return Submit("/JW/login/SysLogin.aspx", new Dictionary<string, string> { { "txtUser", user }, { "txtPass", pass } }, "btnLogin");
        }

        /// <summary>A browser logged in as the administrator, created as the licence registration would (the licence itself cannot be granted here).</summary>
        public static Browser Admin()
        {
            string user = Unique("admin");
            new SOLLAZO_TeacherBasic_BLL().CreateDefaultSystemAdmin(user, "admin123");
            Browser b = new Browser();
            b.Login(user, "admin123");
            return b;
        }

        /// <summary>A browser logged in as a new teacher added through the BLL.</summary>
        public static Browser Teacher(out SOLLAZO_TeacherBasic_Model teacher)
        {
            teacher = NewTeacher();
            Browser b = new Browser();
            b.Login(teacher.tb_user, "secret1");
            return b;
        }

        public static SOLLAZO_TeacherBasic_Model NewTeacher()
        {
            string key = Guid.NewGuid().ToString("N").Substring(0, 8);
            var model = new SOLLAZO_TeacherBasic_Model
            {
                tb_id = Guid.NewGuid(), tb_number = key, tb_name = "教师" + key, tb_sex = "男", tb_bdate = new DateTime(1980, 5, 1),
                tb_eage = 10, tb_bzrnx = 2, tb_cdate = DateTime.Now, tb_user = "t" + key, tb_pass = "secret1"
            };
            new SOLLAZO_TeacherBasic_BLL().Add(model);
            return model;
        }

        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 6);
        }
    }
}
