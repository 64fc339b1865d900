/*
 * xUnit tests that fix the ThirdParty post-processor's observable results: which modules end up in
 * Other.ThirdPartyModules, in what order, and which module each item is tagged with. Each test
 * builds a fresh ReportAnalysis and asserts on names after one run, using paired inputs that
 * differ only in case, prefix or suffix.
 */
using Brironix.ERPAnalyser.Core;
using Brironix.ERPAnalyser.Post;
using Brironix.ERPAnalyser.Schema;
using System.Linq;
using Xunit;

namespace Brironix.ERPAnalyser.Tests
{
    public class ThirdPartyTests
    {
        /// <summary>
        /// The analysis is changed in place; names come back in list order for order-sensitive
        /// Assert.Equal.
        /// </summary>
        private static string[] Run(ReportAnalysis analysis)
        {
            PostProcessorBase processor = new ThirdParty();
            processor.Run(analysis);
            return analysis.Other.ThirdPartyModules.Select(m => m.Name).ToArray();
        }

        /// <summary>
        /// Yields null when the directive is untagged.
        /// </summary>
        private static string Tag(BPMDirective directive)
        {
            return directive.ThirdPartyModule?.Name;
        }

        [Fact]
        public void TagsEveryModuleAndListsEachOnce()
        {
            var analysis = new ReportAnalysis();
            var precise = new BPMDirective { Group = "Precise Billing" };
            var mobile = new BPMDirective { Group = "MobilitySyncData" };
            var sender = new BPMDirective { Group = "DocumentSender" };
            var quality = new BPMDirective { Group = "AQM" };
            var apm = new APMObject();
            var view = new SQLView { Name = "AFR_Ledger" };
            var other = new BPMDirective { Group = "Pricing" };
            analysis.Custom.MethodDirectives.AddRange(new[] { precise, mobile, sender, other });
            analysis.Custom.DataDirectives.Add(quality);
            analysis.Custom.APMObjects.Add(apm);
            analysis.Custom.SQLViews.Add(view);

            var listed = Run(analysis);

            // The listing follows a fixed module order, not input order: Advanced Quality
            // Management comes from the only data directive yet sits fifth, after Altec Doc Link
            // from the APM object.
            Assert.Equal(new[] { "Precise", "Brironix Mobile", "Document Sender", "Altec Doc Link", "Advanced Quality Management", "Advanced Financial Reporting" }, listed);
            Assert.Equal(new[] { "Precise", "Brironix Mobile", "Document Sender", null }, analysis.Custom.MethodDirectives.Select(Tag));
            Assert.Equal("Advanced Quality Management", Tag(quality));
            // Assert.Same requires the very instance stored in the listing, not an equal copy.
            Assert.Same(analysis.Other.ThirdPartyModules[3], apm.ThirdPartyModule);
            Assert.Same(analysis.Other.ThirdPartyModules[5], view.ThirdPartyModule);
        }

        [Fact]
        public void DirectiveGroupRules()
        {
            var analysis = new ReportAnalysis();
            analysis.Custom.MethodDirectives.AddRange(new[] { "x precise billing", "PRECISE", "MobilityFieldSyncData.Job", "mobilitySyncData", "xMobilitySyncData", "documentsender", "DocumentSender2", "aqm", "AQM2" }.Select(g => new BPMDirective { Group = g }));
            analysis.Custom.DataDirectives.AddRange(new[] { "x DOCUMENTSENDER 2", "x precise bil", "MobilityPurchasingSyncData", "AQM2" }.Select(g => new BPMDirective { Group = g }));

            Run(analysis);

            // Expected by example: "x precise billing" matches but "PRECISE" does not;
            // "MobilityFieldSyncData.Job" matches while "mobilitySyncData" and "xMobilitySyncData"
            // do not; "DocumentSender2" and "AQM2" stay untagged.
            Assert.Equal(new[] { "Precise", null, "Brironix Mobile", null, null, "Document Sender", null, "Advanced Quality Management", null }, analysis.Custom.MethodDirectives.Select(Tag));
            // Data directives are expected to match "x DOCUMENTSENDER 2" and the truncated "x
            // precise bil", yet not "AQM2".
            Assert.Equal(new[] { "Document Sender", "Precise", "Brironix Mobile", null }, analysis.Custom.DataDirectives.Select(Tag));
        }

        [Fact]
        public void ViewAndCustomizationRules()
        {
            var analysis = new ReportAnalysis();
            analysis.Custom.SQLViews.AddRange(new[] { "AFR_Sales", "afr_Sales", "xAFR_" }.Select(n => new SQLView { Name = n }));
            analysis.Custom.UICustomizations.AddRange(new[]
            {
                new UICustomization { CustomizationKey = "doclinkOrder", Description = "", AssemblyReferences = "" },
                new UICustomization { CustomizationKey = "Doclink", Description = "doc-link entry", AssemblyReferences = "" },
                new UICustomization { CustomizationKey = "Order", Description = "Doc-link", AssemblyReferences = "Erp.dll;altec.link.dll" },
                new UICustomization { CustomizationKey = "DocLinkOrder", Description = "a doc-link", AssemblyReferences = "Altec.dll" },
            });

            Run(analysis);

            // Only the exact-case "AFR_" at the start matches, so "afr_Sales" and "xAFR_" stay
            // untagged.
            Assert.Equal(new[] { "Advanced Financial Reporting", null, null }, analysis.Custom.SQLViews.Select(v => v.ThirdPartyModule?.Name));
            // The last entry, with "DocLinkOrder", "a doc-link" and "Altec.dll", is expected to
            // stay untagged.
            Assert.Equal(new[] { "Altec Doc Link", "Altec Doc Link", "Altec Doc Link", null }, analysis.Custom.UICustomizations.Select(c => c.ThirdPartyModule?.Name));
        }

        [Fact]
        public void LaterDetectorWinsTheTagAndBothAreListed()
        {
            var analysis = new ReportAnalysis();
            var directive = new BPMDirective { Group = "MobilitySyncData Precise Billing" };
            analysis.Custom.DataDirectives.Add(directive);

            // One group matching two modules lists both, and the tag holds only the later one.
            Assert.Equal(new[] { "Precise", "Brironix Mobile" }, Run(analysis));
            Assert.Equal("Brironix Mobile", Tag(directive));
        }

        [Fact]
        public void ModulesWithoutMatchesAreNotListed()
        {
            var analysis = new ReportAnalysis();
            analysis.Custom.MethodDirectives.Add(new BPMDirective { Group = "Pricing" });
            analysis.Custom.SQLViews.Add(new SQLView { Name = "Sales" });
            analysis.Custom.UICustomizations.Add(new UICustomization { CustomizationKey = "Order", Description = "Order", AssemblyReferences = "Erp.dll" });

            Assert.Empty(Run(analysis));
            // An empty analysis also lists nothing.
            Assert.Empty(Run(new ReportAnalysis()));
        }
    }
}
