// Stand-in for the mail server (SMTP): each mail is delivered as an .eml file (SmtpClient's pickup
// directory) into the folder of the setting "MailFolder" (environment PARTMASTER_MAIL; a relative
// folder is taken from the program folder) instead of being sent.
using System;
using System.Configuration;
using System.IO;
using System.Net.Mail;

namespace MailServer
{
    public static class MailDrop
    {
        /// <summary>The folder mails are delivered into (created when missing).</summary>
        public static string Folder()
        {
            string sFolder = Environment.GetEnvironmentVariable("PARTMASTER_MAIL");
            if (string.IsNullOrWhiteSpace(sFolder)) sFolder = ConfigurationManager.AppSettings["MailFolder"];
            if (string.IsNullOrWhiteSpace(sFolder)) sFolder = "mail";
            if (!Path.IsPathRooted(sFolder)) sFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sFolder);
            Directory.CreateDirectory(sFolder);
            return sFolder;
        }

        /// <summary>Delivers the mail; throws what SmtpClient throws for a mail it cannot write.</summary>
        public static void Send(MailMessage roMail)
        {
            using (var oClient = new SmtpClient("localhost") { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = Folder() })
                oClient.Send(roMail);
        }
    }
}
