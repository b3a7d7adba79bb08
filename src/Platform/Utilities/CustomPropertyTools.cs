using Shared;

namespace Utilities
{
    /// <summary>Custom property helpers of the Excel import (its column clones are built by the import screen itself).</summary>
    public class CustomPropertyTools
    {
        private Tools oTools;

        public CustomPropertyTools(ref Tools roTools)
        {
            oTools = roTools;
        }
    }
}
