/*
 * Directive identified by its Group text, with an optional module tag.
 */
namespace Brironix.ERPAnalyser.Schema
{
    public class BPMDirective
    {
        public string Group { get; set; }

        public ThirdPartyModule ThirdPartyModule { get; set; }
    }
}
