/*
 * Builds a small analysis with three directives and one SQL view, runs the ThirdParty
 * post-processor over it, then prints the processor's name, each listed module, and the module
 * tagged on each directive and view.
 */
using Brironix.ERPAnalyser.Core;
using Brironix.ERPAnalyser.Post;
using Brironix.ERPAnalyser.Schema;
using System;

namespace Brironix.ERPAnalyser.Example
{
    public static class Program
    {
        public static void Main()
        {
            var analysis = new ReportAnalysis();
            analysis.Custom.MethodDirectives.Add(new BPMDirective { Group = "Precise Billing" });
            analysis.Custom.DataDirectives.Add(new BPMDirective { Group = "MobilitySalesSyncData" });
            analysis.Custom.DataDirectives.Add(new BPMDirective { Group = "OrderChecks" });
            analysis.Custom.SQLViews.Add(new SQLView { Name = "AFR_Balances" });

            // Run changes this same analysis object, so the loops below must come after it to see
            // the listing and tags.
            PostProcessorBase processor = new ThirdParty();
            processor.Run(analysis);

            Console.WriteLine(processor.Name);
            foreach (var module in analysis.Other.ThirdPartyModules)
            {
                Console.WriteLine("Module found: " + module.Name);
            }

            foreach (var directive in analysis.Custom.MethodDirectives)
            {
                // The null-conditional with ?? prints "none" for untagged items instead of
                // throwing on a null module.
                Console.WriteLine("Method directive " + directive.Group + ": " + (directive.ThirdPartyModule?.Name ?? "none"));
            }

            foreach (var directive in analysis.Custom.DataDirectives)
            {
                Console.WriteLine("Data directive " + directive.Group + ": " + (directive.ThirdPartyModule?.Name ?? "none"));
            }

            foreach (var view in analysis.Custom.SQLViews)
            {
                Console.WriteLine("SQL view " + view.Name + ": " + (view.ThirdPartyModule?.Name ?? "none"));
            }
        }
    }
}
