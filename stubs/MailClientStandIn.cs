// Stands in for the machine's mail client, which the program hands an e-mail (047's
// OBEmailContent) to send. No mail leaves this machine: the stand-in puts each message, as a mail
// file (.eml: headers and plain text), into an outbox folder and returns the file's path.
using System;
using System.IO;
using System.Text;
using MELTAZA.ELNOREN;

namespace DataStation.Stubs
{
	public static class MailClientStandIn
	{
		/// <summary>
		/// Writes the message into a new file of the outbox folder (created where missing) and
		/// returns the file's path.
		/// </summary>
		public static string Send(OBEmailContent mail, string outbox)
		{
			StringBuilder message = new StringBuilder();
			message.Append("To: " + Address(mail.ToAlias, mail.To) + "\r\n");
			message.Append("Subject: " + mail.Subject + "\r\n");
			message.Append("Date: " + DateTime.UtcNow.ToString("r") + "\r\n");
			message.Append("Content-Type: text/plain; charset=utf-8\r\n");
			message.Append("\r\n" + mail.BodyText.Replace("\r\n", "\n").Replace("\n", "\r\n") + "\r\n");
			Directory.CreateDirectory(outbox);
			string file = Path.Combine(outbox, DateTime.Now.ToString("yyyyMMdd-HHmmss") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".eml");
			File.WriteAllText(file, message.ToString(), new UTF8Encoding(false));
			return file;
		}

		private static string Address(string alias, string address)
		{
			return alias.Length > 0 ? "\"" + alias.Replace("\"", "'") + "\" <" + address + ">" : address;
		}
	}
}
