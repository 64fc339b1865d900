/*
 * Analysis item that carries only an optional module tag, null until set.
 */
namespace Brironix.ERPAnalyser.Schema
{
    public class APMObject
    {
        public ThirdPartyModule ThirdPartyModule { get; set; }
    }
}
