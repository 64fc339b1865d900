/*
 * Holds the customizations found in an analysis, one list per kind; every list starts empty rather
 * than null, so callers can add to or iterate them without checks.
 */
using System.Collections.Generic;

namespace Brironix.ERPAnalyser.Schema
{
    public class Custom
    {
        public List<BPMDirective> MethodDirectives { get; set; } = new List<BPMDirective>();

        public List<BPMDirective> DataDirectives { get; set; } = new List<BPMDirective>();

        public List<SQLView> SQLViews { get; set; } = new List<SQLView>();

        public List<APMObject> APMObjects { get; set; } = new List<APMObject>();

        public List<UICustomization> UICustomizations { get; set; } = new List<UICustomization>();
    }
}
