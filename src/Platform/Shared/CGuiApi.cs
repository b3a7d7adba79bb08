using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Shared
{
    /// <summary>
    /// A site's customisation of the screens: UI_Customisation.xml beside the program names, per assembly
    /// and form, controls to hide, disable or retitle:
    /// &lt;Form Assembly="PartMasterUI.dll" Name="frmPartSearch"&gt;&lt;Control Name="btnX" Visible="false" Text="..." /&gt;&lt;/Form&gt;.
    /// </summary>
    public class CGuiApi
    {
        public int CustomiseUI(string rsAssembly, ref Form roForm, ref string rsErr)
        {
            try
            {
                string sFile = Path.Combine(Application.StartupPath, "UI_Customisation.xml");
                if (!File.Exists(sFile)) return 1;
                var oXml = new XmlDocument();
                oXml.Load(sFile);
                string sPath = "//Form[@Assembly='" + rsAssembly + "' and @Name='" + roForm.Name + "']/Control";
                foreach (XmlElement oEntry in oXml.SelectNodes(sPath))
                {
                    Control[] aFound = roForm.Controls.Find(oEntry.GetAttribute("Name"), true);
                    foreach (Control oControl in aFound)
                    {
                        if (oEntry.HasAttribute("Visible")) oControl.Visible = bool.Parse(oEntry.GetAttribute("Visible"));
                        if (oEntry.HasAttribute("Enabled")) oControl.Enabled = bool.Parse(oEntry.GetAttribute("Enabled"));
                        if (oEntry.HasAttribute("Text")) oControl.Text = oEntry.GetAttribute("Text");
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
    }

    /// <summary>
    /// Add-ins that extend the product's forms: WEI_AddIns.xml beside the program lists, per assembly and
    /// form, the add-in types (&lt;AddIn Assembly="PartMasterUI.dll" Form="frmPartSearch" Type="Lib.Type, Lib" /&gt;);
    /// each is created with the session and handed the form through its Initialise(object form).
    /// </summary>
    public class CWEIManager
    {
        private Tools oTools;

        public CWEIManager(ref Tools roTools)
        {
            oTools = roTools;
        }

        public int Initialise(string rsAssembly, string rsFormName, ref object roForm, ref string rsErr)
        {
            try
            {
                string sFile = Path.Combine(Application.StartupPath, "WEI_AddIns.xml");
                if (!File.Exists(sFile)) return 0;
                var oXml = new XmlDocument();
                oXml.Load(sFile);
                int iCount = 0;
                foreach (XmlElement oEntry in oXml.SelectNodes("//AddIn[@Assembly='" + rsAssembly + "' and @Form='" + rsFormName + "']"))
                {
                    object oAddIn = Activator.CreateInstance(Type.GetType(oEntry.GetAttribute("Type"), true), oTools);
                    oAddIn.GetType().GetMethod("Initialise").Invoke(oAddIn, new[] { roForm });
                    iCount++;
                }
                return iCount;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
    }
}
