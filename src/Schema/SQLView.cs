/*
 * SQL view identified by Name, with an optional module tag.
 */
namespace Brironix.ERPAnalyser.Schema
{
    public class SQLView
    {
        public string Name { get; set; }

        public ThirdPartyModule ThirdPartyModule { get; set; }
    }
}
