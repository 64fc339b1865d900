/*
 * Named module; tests expect tags to share the listed instance.
 */
namespace Brironix.ERPAnalyser.Schema
{
    public class ThirdPartyModule
    {
        public string Name { get; set; }
    }
}
