/*
 * Sends one email asynchronously over SSL via SMTP, using the static Settings; the caller's
 * callback gets the result, or the exception if setup throws.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Net;
using UnityEngine;
using Random = System.Random;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;


public class MailSender
{
		public struct SmtpSettings {
		public string Host;
		public int Port;
		public string SenderAddress;
		public string Password;
	}
	/// <summary>
	/// Shared by every send and read at call time, so assign it before calling SendMailWithSsl6.
	/// </summary>
	public static SmtpSettings Settings = new SmtpSettings() {
		Host = "",
		Port = 0,
		SenderAddress = "",
		Password = ""
	};

		public static void SendMailWithSsl6(
		string recipient,
		string subject,
		string body,
		string
			attachmentPath,
		Action<object, AsyncCompletedEventArgs>
			onCompleted)
	{
		
		
		
		SmtpClient smtpClient = null;
		MailMessage message = null;
		try
		{
			smtpClient = new SmtpClient(Settings.Host, Settings.Port)
			{
				EnableSsl = true,
				Credentials = new NetworkCredential(Settings.SenderAddress, Settings.Password)
			};
			// This callback is process-wide: it replaces any earlier one and accepts a server
			// certificate only when there are no SSL policy errors.
			ServicePointManager.ServerCertificateValidationCallback =
				(s, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

			message = new MailMessage(Settings.SenderAddress, recipient);
			message.Subject = subject;
			message.Body = body;


			// If the file is missing, this is logged and the mail still goes out without an
			// attachment.
			if (attachmentPath != null && !attachmentPath.Equals(""))
			   
			{
				if (File.Exists(attachmentPath))
				{
					message.Attachments.Add(new Attachment(attachmentPath));
					Debug.Log("Log: attached file: " + attachmentPath);
				}
				else
				{
					Debug.Log("Log: tried to attach file but did not exist: " +
					          attachmentPath);
				}
			}

			smtpClient.SendCompleted += new SendCompletedEventHandler(onCompleted.Invoke);
			// Added after onCompleted, so the caller's handler runs before the message and client
			// are disposed.
			smtpClient.SendCompleted += (s, e) => { message.Dispose(); smtpClient.Dispose(); };
			smtpClient.SendAsync(message, "");
			Debug.Log("Log: Sending");
		}
		catch (Exception ex)
		{
			Debug.LogWarning("Log sending: " + ex);
			// Setup failures reach the same callback, with the exception and Cancelled set to
			// true.
			onCompleted("", new AsyncCompletedEventArgs(ex, true, ""));
			message?.Dispose(); smtpClient?.Dispose();
		}
	}
}
