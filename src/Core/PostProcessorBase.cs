/*
 * Base for post-processors: callers use Run, which hands the ReportAnalysis straight to the
 * subclass's RunInternal.
 */
using Brironix.ERPAnalyser.Schema;

namespace Brironix.ERPAnalyser.Core
{
    public abstract class PostProcessorBase
    {
        public abstract string Name { get; }

        public void Run(ReportAnalysis reportAnalysis)
        {
            RunInternal(reportAnalysis);
        }

        protected abstract void RunInternal(ReportAnalysis reportAnalysis);
    }
}
