/*
 * Builds one HTML mail from the public fields, with UTF-8 subject and body, and sends it through
 * the SMTP server named in Server.
 */
using System.Net;
using System.Net.Mail;
using System.Text;

namespace SellSystem
{
	/// <summary>
	/// MailSender 通过SMTP服务器发送HTML邮件。
	/// </summary>
	public class MailSender
	{
		public string From="";
		public string To="";
		public string Subject="";
		public string Body="";
		public string UserName="";
		public string Password="";
		public string Server="";

		public void SendMail()
		{
			MailMessage mail=new MailMessage(From,To,Subject,Body);
			mail.IsBodyHtml=true;
			mail.SubjectEncoding=mail.BodyEncoding=Encoding.UTF8;
			SmtpClient client=new SmtpClient(Server);
			// With an empty UserName the mail goes out without credentials, and Password is then
			// never used.
			if(UserName!="")
				client.Credentials=new NetworkCredential(UserName,Password);
			client.Send(mail);
		}
	}
}
