using System;
using System.Collections.Generic;
using System.IO;

namespace WMsg
{
    /// <summary>The product's message catalogue: the texts of the message ids (Messages.txt, "id TAB text").</summary>
    public static class MsgManager
    {
        private static readonly Dictionary<string, string> oMessages = Load();

        private static Dictionary<string, string> Load()
        {
            var oTexts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            using (Stream oStream = typeof(MsgManager).Assembly.GetManifestResourceStream("WMsg.Messages.txt"))
            using (var oReader = new StreamReader(oStream))
            {
                string sLine;
                while ((sLine = oReader.ReadLine()) != null)
                {
                    int iTab = sLine.IndexOf('\t');
                    if (iTab > 0) oTexts[sLine.Substring(0, iTab)] = sLine.Substring(iTab + 1).Replace("\\n", "\n");
                }
            }
            return oTexts;
        }

        /// <summary>The text of a message id, or null when the catalogue has none.</summary>
        public static string Find(string rsId)
        {
            string sText;
            return oMessages.TryGetValue(rsId, out sText) ? sText : null;
        }

        /// <summary>The text of a message id; an unknown id is shown as it is.</summary>
        public static string GetMessage(string rsId)
        {
            return Find(rsId) ?? rsId;
        }
    }
}

namespace WMsg
{
    /// <summary>Numbers of the catalogue's parameterised messages.</summary>
    public class CMessage
    {
        public enum eMessageID { MC_CC_NA_WITH_PARA = 1001 }
    }

    /// <summary>Numbers of the catalogue's messages, for Tools.GetMessage.</summary>
    public enum eMessages_ID { M_220 = 220 }
}
