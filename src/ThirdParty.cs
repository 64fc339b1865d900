/*
 * Tags customization records in a report analysis with the third-party module they belong to, and
 * lists each module that was found. RunInternal calls six detectors in turn. Each detector creates
 * one ThirdPartyModule and scans directive groups, SQL view names or UI customizations for its
 * markers. It assigns that same instance to every match, and adds it to Other.ThirdPartyModules
 * only if at least one record matched. Each assignment overwrites ThirdPartyModule, so a record
 * matched by several detectors keeps the one run last.
 */
using Brironix.ERPAnalyser.Core;
using Brironix.ERPAnalyser.Schema;
using System.Linq;

namespace Brironix.ERPAnalyser.Post
{
    public class ThirdParty : PostProcessorBase
    {
        protected override void RunInternal(ReportAnalysis reportAnalysis)
        {
            // Order matters: a data directive whose group contains both "PRECISE BIL" and
            // "DocumentSender" is first tagged Precise, then retagged Document Sender.
            DetectPrecise(reportAnalysis);
            DetectBrironixMobile(reportAnalysis);
            DetectDocumentSender(reportAnalysis);
            DetectAltecDoclink(reportAnalysis);

            DetectAdvancedQualityManagement(reportAnalysis);

            DetectAdvancedFinancialReporting(reportAnalysis);

        }

        private void DetectAdvancedFinancialReporting(ReportAnalysis reportAnalysis)
        {
            // One instance is shared by every matching view, so all of them reference the same
            // object that may be added to the list below.
            var module = new ThirdPartyModule { Name = "Advanced Financial Reporting" };
            bool detected = false;
            // The null-conditional chain does nothing when the analysis, Custom or SQLViews is
            // null. The prefix test is case-sensitive. ToList materialises the matches so ForEach
            // can set the captured flag.
            reportAnalysis?
                .Custom?
                .SQLViews?
                .Where(v => v.Name.StartsWith("AFR_"))
                .ToList()
                .ForEach(v =>
                {
                    v.ThirdPartyModule = module;
                    detected = true;
                });

            // The module is added only after a match, so undetected modules never appear; a null
            // analysis leaves detected false and Other is not read.
            if (detected)
            {
                reportAnalysis.Other.ThirdPartyModules.Add(module);
            }
        }

        private void DetectPrecise(ReportAnalysis reportAnalysis)
        {
            var module = new ThirdPartyModule { Name = "Precise" };
            bool detected = false;
            // Any group containing "PRECISE BIL" in any case matches, e.g. "Precise Billing" is
            // found at index 0; the ?? fallback makes a null chain loop over nothing.
            foreach (var methodDirective in reportAnalysis?.Custom?.MethodDirectives?.Where(m => m.Group.IndexOf("PRECISE BIL", System.StringComparison.InvariantCultureIgnoreCase) > -1) ?? Enumerable.Empty<BPMDirective>())
            {
                detected = true;
                methodDirective.ThirdPartyModule = module;
            }

            foreach (var dataDirective in reportAnalysis?.Custom?.DataDirectives?.Where(m => m.Group.IndexOf("PRECISE BIL", System.StringComparison.InvariantCultureIgnoreCase) > -1) ?? Enumerable.Empty<BPMDirective>())
            {
                detected = true;
                dataDirective.ThirdPartyModule = module;
            }

            if (detected)
            {
                reportAnalysis.Other.ThirdPartyModules.Add(module);
            }
        }

        private void DetectDocumentSender(ReportAnalysis reportAnalysis)
        {
            bool detected = false;
            var module = new ThirdPartyModule { Name = "Document Sender" };
            // Method directives need the group to equal "DocumentSender" ignoring case, while data
            // directives below match it anywhere in the group, so a group "DocumentSenderExt" tags
            // only data directives.
            foreach (var methodDirective in reportAnalysis?.Custom?.MethodDirectives?.Where(m => m.Group.Equals("DocumentSender", System.StringComparison.InvariantCultureIgnoreCase)) ?? Enumerable.Empty<BPMDirective>())
            {
                detected = true;
                methodDirective.ThirdPartyModule = module;
            }

            foreach (var dataDirective in reportAnalysis?.Custom?.DataDirectives?.Where(m => m.Group.IndexOf("DocumentSender", System.StringComparison.InvariantCultureIgnoreCase) > -1) ?? Enumerable.Empty<BPMDirective>())
            {
                detected = true;
                dataDirective.ThirdPartyModule = module;
            }

            if (detected)
            {
                reportAnalysis.Other.ThirdPartyModules.Add(module);
            }

        }

        private void DetectAdvancedQualityManagement(ReportAnalysis reportAnalysis)
        {
            var module = new ThirdPartyModule { Name = "Advanced Quality Management" };
            bool detected = false;
            // Both directive lists need a group exactly "AQM" ignoring case; "aqm" matches, "AQM2"
            // does not.
            reportAnalysis?.Custom?.MethodDirectives?.Where(m => m.Group.Equals("AQM", System.StringComparison.InvariantCultureIgnoreCase)).ToList().ForEach(m =>
            {
                m.ThirdPartyModule = module;
                detected = true;
            });

            reportAnalysis?.Custom?.DataDirectives?.Where(m => m.Group.Equals("AQM", System.StringComparison.InvariantCultureIgnoreCase)).ToList().ForEach(m =>
            {
                m.ThirdPartyModule = module;
                detected = true;
            });

            if (detected)
            {
                reportAnalysis.Other.ThirdPartyModules.Add(module);
            }
        }


        private void DetectAltecDoclink(ReportAnalysis reportAnalysis)
        {
            var module = new ThirdPartyModule { Name = "Altec Doc Link" };
            bool detected = false;
            // Every APM object is tagged with no filter, so any non-empty APMObjects list reports
            // this module.
            foreach (var apmObject in reportAnalysis.Custom.APMObjects)
            {
                detected = true;
                apmObject.ThirdPartyModule = module;
            }

            // Either prefix is enough, and both tests are case-sensitive: key "doclinkMain"
            // matches, key "DocLink" with an unrelated description does not.
            foreach (var uiCustomization in reportAnalysis.Custom?.UICustomizations?.Where(r => r.CustomizationKey.StartsWith("doclink") || r.Description.StartsWith("doc-lin")) ?? Enumerable.Empty<UICustomization>())
            {
                detected = true;
                uiCustomization.ThirdPartyModule = module;
            }

            // A customization matched by both loops is assigned the same instance twice, which
            // leaves the result unchanged.
            foreach (var uiCustomization in reportAnalysis.Custom?.UICustomizations?.Where(c => c.AssemblyReferences.Contains("altec")) ?? Enumerable.Empty<UICustomization>())
            {
                detected = true;
                uiCustomization.ThirdPartyModule = module;
            }

            if (detected)
            {
                reportAnalysis.Other.ThirdPartyModules.Add(module);
            }
        }

        private static void DetectBrironixMobile(ReportAnalysis reportAnalysis)
        {
            var module = new ThirdPartyModule { Name = "Brironix Mobile" };
            bool detected = false;
            // The five prefixes are listed separately because "MobilitySyncData" does not cover
            // the others; "MobilitySalesSyncDataV2" matches, "mobilitysyncdata" does not, since
            // StartsWith here is case-sensitive.
            foreach (var methodDirective in reportAnalysis?.Custom?.MethodDirectives?.Where(r => r.Group.StartsWith("MobilityFieldSyncData") || r.Group.StartsWith("MobilityPricingSyncData") || r.Group.StartsWith("MobilityPurchasingSyncData") || r.Group.StartsWith("MobilitySalesSyncData") || r.Group.StartsWith("MobilitySyncData")) ?? Enumerable.Empty<BPMDirective>())
            {
                detected = true;
                methodDirective.ThirdPartyModule = module;
            }

            // Data directives use the same five prefixes, so both lists feed one module instance
            // and one detected flag.
            foreach (var dataDirective in reportAnalysis?.Custom?.DataDirectives?.Where(r => r.Group.StartsWith("MobilityFieldSyncData") || r.Group.StartsWith("MobilityPricingSyncData") || r.Group.StartsWith("MobilityPurchasingSyncData") || r.Group.StartsWith("MobilitySalesSyncData") || r.Group.StartsWith("MobilitySyncData")) ?? Enumerable.Empty<BPMDirective>())
            {
                detected = true;
                dataDirective.ThirdPartyModule = module;
            }

            if (detected)
            {
                reportAnalysis.Other.ThirdPartyModules.Add(module);
            }
        }

        /// <summary>
        /// Label of this post-processor, separate from the module names the detectors assign.
        /// </summary>
        public override string Name
        {
            get { return "Third Party Detection"; }
        }
    }
}
