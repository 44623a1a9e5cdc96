/*
 * Generates a random four-character code, keeps it in session state and streams it as a 70x24 PNG
 * with silver noise lines; a later request for this image overwrites the stored code.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// 学生信息查询的验证码图片：随机四位验证码存入 Session["CheckCode"]
/// </summary>
public class JW_JW_CheckCode : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        const string chars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";
        Random random = new Random();
        string code = "";
        for (int i = 0; i < 4; i++)
        {
            code += chars[random.Next(chars.Length)];
        }
        Session["CheckCode"] = code;
        using (Bitmap image = new Bitmap(70, 24))
        using (Graphics g = Graphics.FromImage(image))
        using (Font font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold))
        using (MemoryStream ms = new MemoryStream())
        {
            g.Clear(Color.White);
            for (int i = 0; i < 6; i++)
            {
                g.DrawLine(Pens.Silver, random.Next(70), random.Next(24), random.Next(70), random.Next(24));
            }
            g.DrawString(code, font, Brushes.DarkBlue, 4, 1);
            image.Save(ms, ImageFormat.Png);
            // ClearContent drops anything already buffered, so the response body starts with the
            // PNG bytes.
            Response.ClearContent();
            Response.ContentType = "image/png";
            Response.BinaryWrite(ms.ToArray());
        }
    }
}
