using Shared;

namespace Utilities
{
    /// <summary>Mail helpers of the session (mails are delivered by WBizLogics.CUtilities_Mail).</summary>
    public class MailTools
    {
        private Tools oTools;

        public MailTools(ref Tools roTools)
        {
            oTools = roTools;
        }
    }
}
