/*
 * Holds the detected third-party modules; the list starts empty.
 */
using System.Collections.Generic;

namespace Brironix.ERPAnalyser.Schema
{
    public class Other
    {
        public List<ThirdPartyModule> ThirdPartyModules { get; set; } = new List<ThirdPartyModule>();
    }
}
