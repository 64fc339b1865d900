/*
 * UI customization whose key, description and assembly reference text are set by the tests before
 * module matching.
 */
namespace Brironix.ERPAnalyser.Schema
{
    public class UICustomization
    {
        public string CustomizationKey { get; set; }

        public string Description { get; set; }

        public string AssemblyReferences { get; set; }

        public ThirdPartyModule ThirdPartyModule { get; set; }
    }
}
